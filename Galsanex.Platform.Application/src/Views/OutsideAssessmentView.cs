/*
 * Configures the admin list, add and edit screens for outside assessment records, where each
 * record is a grade string tied to an outside course and an outside term. It is built on
 * CrudViewBaseSimple: attributes on the properties describe each data field, and the override
 * members reshape the default grid, new form and edit form. Two parallel regions derive
 * term-scoped and course-scoped variants. Each variant passes a base configuration (Grid,
 * GridForm, New, NewForm, Edit, EditForm, Delete) through RunAdjustment, then renames its command
 * and layout command. A separate group of members lets a user attach, reassign or remove core
 * requirement area links through CoreRequirementAreaJoinOutsideCourse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The type arguments are the domain type, its Full and App nested types, tw_OutsideAssessment
    /// and a Guid key type; the base class reads the attributed properties of this class to build
    /// fields, pick lists and columns.
    /// </summary>
    public class OutsideAssessmentView : CrudViewBaseSimple<OutsideAssessment, OutsideAssessment.Full, OutsideAssessment.App, tw_OutsideAssessment, Guid>
    {
        /// <summary>
        /// Shows the related OutsideSuperTerm's SchoolName under the OutsideSuperTermTitle name. A
        /// new record gets its value from the incoming parameters in NewMethodConfiguration. The
        /// value is kept through the new form by the hidden field and data field added in
        /// AdjustNewFormItems and AdjustNewFormDataFields.
        /// </summary>
        [ForeignKey(typeof(OutsideSuperTerm), "SchoolName", "OutsideSuperTermTitle", "Outside Super Term")]
        [PicklistField(PicklistName = typeof(OutsideSuperTerm.OutsideSuperTermPickList), Mode = PicklistMode.GridAwareAutoFilter)]
        [IsRequired]
        [NiceName("Outside Super Term")]
        [Sortable, DataField, DoNotEncode]
        public virtual System.Guid OutsideSuperTermID { get; set; }

        /// <summary>
        /// First level of a three-step cascade: the pick list for CoreRequirementJoinID below is
        /// filtered by this value through its DynamicPropertyName.
        /// </summary>
        [ForeignKey(typeof(CoreRequirement), "Title", "CoreRequirementTitle", "Core Requirement")]
        [PicklistField(PicklistName = typeof(CoreRequirement.CoreRequirementPickList), Mode = PicklistMode.GridAwareAutoFilter)]
        [IsRequired]
        [NiceName("Core Requirement")]
        [Sortable, DataField, DoNotEncode]
        public System.Guid CoreRequirementID { get; set; }

        /// <summary>
        /// The pick list is filtered by the current CoreRequirementID value, and each entry shows
        /// the join's CaptureType as CoreRequirementJoinTitle.
        /// </summary>
        [ForeignKey(typeof(CoreRequirementJoin), "CaptureType", "CoreRequirementJoinTitle", "Core Requirement Join")]
        [PicklistField(PicklistName = typeof(CoreRequirementJoinsForCoreRequirementPickList), Mode = PicklistMode.GridAwareAutoFilter, DynamicPropertyName = "CoreRequirementID")]
        [IsRequired]
        [NiceName("Core Requirement Program/Program Group")]
        [Sortable, DataField, DoNotEncode]
        public virtual System.Guid CoreRequirementJoinID { get; set; }

        /// <summary>
        /// Last level of the cascade: its pick list is filtered by CoreRequirementJoinID.
        /// UniqueValue makes the chosen area unique with respect to CourseTemplateID.
        /// </summary>
        [ForeignKey(typeof(CoreRequirementArea), "Title", "CoreRequirementAreaTitle", "Core Requirement Area")]
        [PicklistField(PicklistName = typeof(CoreRequirementAreasForCoreRequirementJoinPickList), Mode = PicklistMode.GridAwareAutoFilter, DynamicPropertyName = "CoreRequirementJoinID")]
        [IsRequired]
        [NiceName("Core Requirement Area")]
        [Sortable, DataField, DoNotEncode]
        [UniqueValue(UniqueOnPropertyName = "CourseTemplateID")]
        public virtual System.Guid CoreRequirementAreaID { get; set; }

        /// <summary>
        /// Screen state that opens EditCoreRequirementsForm for the selected row. A row must be
        /// selected, and the grid data is loaded by calling GetByOutsideCourseID on
        /// CoreRequirementAreaJoinOutsideCourse.
        /// </summary>
        public StateConfiguration EditCoreRequirements
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "EditCoreRequirements",
                    LayoutCommand = "EditCoreRequirementsForm",
                    Label = LabelConfiguration.TextAndIcon("Edit Core Requirments", "tw-icon-edit"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Method = MethodConfiguration.MethodInvoke(typeof(CoreRequirementAreaJoinOutsideCourse), "GetByOutsideCourseID"),
                };
            }
        }

        /// <summary>
        /// Saves one core requirement area link. Which of three operations runs depends on which
        /// IDs arrive: create a link, change a link's area, or delete a link after a confirmation
        /// round trip. Close and ResetDirty close the form and clear its changed state after the
        /// action, and CausesDataChange marks OutsideAssessment data as changed.
        /// </summary>
        public ActionConfiguration SaveCoreRequirement
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "SaveCoreRequirement",
                    Label = LabelConfiguration.TextAndIcon("Save and Back", "tw-icon-saveandclose"),
                    Close = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    OperatingOnTypes = new List<Type> { typeof(OutsideAssessment) },
                    CausesDataChange = true,
                    ResetDirty = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Starts as success; every later outcome is merged in with +=, so messages
                        // from Update and Delete end up in the one returned collection.
                        ValidationResultCollection result = ValidationResultCollection.Success;
                        // All inputs are read as nullable types. The branches below are chosen
                        // only by which of them are null.
                        var coreRequirementAreaJoinOutsideCourseID = p.GetValueOr<Guid?>("CoreRequirementAreaJoinOutsideCourseID");
                        var coreRequirementAreaID = p.GetValueOr<Guid?>("CoreRequirementAreaID");
                        var outsideCourseID = p.GetValueOr<Guid?>("OutsideCourseID");
                        var outsideAssessmentID = p.GetValueOr<Guid?>("OutsideAssessmentID");
                        // Tri-state confirmation flag. Null means the removal prompt has not been
                        // answered yet, true deletes the link, and false leaves everything as it
                        // is and returns success.
                        bool? remove = p.GetValueOr<bool?>("Confirmed");

                        // No existing link ID, so this call is a request to create a new link.
                        if (coreRequirementAreaJoinOutsideCourseID == null)
                        {
                            // Both the assessment and the area are needed. The link is built with
                            // NewWithCoreRequirementAreaID, given the assessment ID, and then
                            // saved through Update.
                            if (outsideAssessmentID != null && coreRequirementAreaID != null)
                            {
                                var coreRequirementAreaJoinOutsideCourse = CoreRequirementAreaJoinOutsideCourse.App.NewWithCoreRequirementAreaID(coreRequirementAreaID.Value);
                                coreRequirementAreaJoinOutsideCourse.OutsideAssessmentID = outsideAssessmentID.Value;
                                result += CoreRequirementAreaJoinOutsideCourse.App.Update(coreRequirementAreaJoinOutsideCourse);
                            }
                            else
                            {
                                // Missing assessment or area: the result gets an "Enter Value"
                                // message, and nothing is written.
                                result.AddResult("Enter Value", "Please select a core requirement Area to attach to this course");
                            }
                        }
                        else
                        {
                            // An existing link whose area was cleared is treated as a removal
                            // request.
                            if (coreRequirementAreaID == null)
                            {

                                if (remove == null)
                                {
                                    // On this first pass nothing is deleted. The
                                    // Confirmation-level result carries the question, and only a
                                    // later call with Confirmed = true reaches the Delete branch.
                                    // Example: link set, area null, no Confirmed gives this
                                    // prompt; the same link with Confirmed = true deletes it.
                                    result += new ValidationResult
                                    {
                                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
                                        Message = "Remove Core Requirement From Outside Course?"
                                    };
                                }
                                else if (remove == true)
                                {
                                    // The confirmed flag (always true here) is passed to Delete
                                    // together with the link ID.
                                    result += CoreRequirementAreaJoinOutsideCourse.App.Delete(coreRequirementAreaJoinOutsideCourseID.Value, remove.Value);
                                }
                            }
                            else
                            {
                                // Existing link with a new area: the stored link is loaded, its
                                // area is replaced and it is saved through Update, keeping its
                                // other values.
                                CoreRequirementAreaJoinOutsideCourse existing = CoreRequirementAreaJoinOutsideCourse.App.Get(coreRequirementAreaJoinOutsideCourseID.Value);
                                existing.CoreRequirementAreaID = coreRequirementAreaID.Value;
                                result += CoreRequirementAreaJoinOutsideCourse.App.Update(existing);
                            }
                        }
                        // Returns success, the confirmation prompt or the merged messages from
                        // Update or Delete.
                        return result;
                    })
                };
            }
        }

        /// <summary>
        /// Layout used by the EditCoreRequirements state. Its data fields carry the link ID, the
        /// cascade IDs and the area title that SaveCoreRequirement and the grid need. Toolbar items
        /// refer to their actions by property name.
        /// </summary>
        public LayoutConfiguration EditCoreRequirementsForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "EditCoreRequirementsForm",
                    DataFields = new List<string> { "CoreRequirementAreaJoinOutsideCourseID", "CoreRequirementAreaID", "CoreRequirementID", "CoreRequirementJoinID", "CoreRequirementAreaTitle" },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("NewCoreRequirementAreaForOutsideCourse"),
                        ToolbarItemConfiguration.Action("EditCoreRequirementAreaJoinOutsideCourse"),
                        ToolbarItemConfiguration.Action("Close"),
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // The link ID column has zero width, which keeps the ID in each row
                            // without giving it visible space. Only the area title is shown, at
                            // width 100.
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("CoreRequirementAreaJoinOutsideCourseID", 0),
                                GridColumnConfiguration.Simple("CoreRequirementAreaTitle", 100)
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Opens CoreRequirementAreaJoinOutsideCourseView in a separate window using its
        /// FOROUTSIDEASSESSMENT command, the same command the edit form's subview tab uses. A row
        /// must be selected; AdjustGridForm places this link on the grid toolbar.
        /// </summary>
        public ViewLinkConfiguration ForCoreRequirement
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "FOROUTSIDEASSESSMENT",
                    ViewName = typeof(CoreRequirementAreaJoinOutsideCourseView),
                    Label = LabelConfiguration.TextAndIcon("Core Requiremets", "tw-icon-checklist"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Launch = LaunchConfiguration.Window
                };
            }
        }

        /// <summary>
        /// The Edit button is relabelled before ForCoreRequirement is inserted after it. Both steps
        /// find the button by its name, not its label. The instruction text goes in at position 0,
        /// so it sits above the grid. The base adjustment runs last, on the already changed layout.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.ChangeBy("Edit", x => x.WithLabel(LabelConfiguration.TextAndIcon("Edit Grade", "tw-icon-edit")));
            layout.TopToolbar.InsertAfter("Edit", ToolbarItemConfiguration.Action("ForCoreRequirement"));
            // Matches the edit form, which shows course and term as read-only text; only the grade
            // can be changed after creation.
            layout.Items.InsertAt(0, FieldConfiguration.TemplateField("To edit the grade for a course, select the course and click 'Edit Grade' above, To edit any other settings about the course including its name, credits, etc. you need to remove the course first, then click 'New' and recreate the course from scratch again."));
            return base.AdjustGridForm(layout);
        }

        /// <summary>
        /// Renames two column titles and appends the link ID as a zero-width column, so each row
        /// carries it for the core requirement screens.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            return Columns
                .ChangeTitle("OutsideCourseTitle", "Transfer Course")
                .ChangeTitle("AssessmentDisplay", "Grade, Mark, or Assessment Earned")
                .AddTo(GridColumnConfiguration.Simple("CoreRequirementAreaJoinOutsideCourseID", 0));
        }

        /// <summary>
        /// Term and course fields are shown through templates that render their title text. Those
        /// titles are loaded because EditFormAdditionalDataFields adds OutsideTermTitle and
        /// OutsideCourseTitle. OutsideCourseID is changed twice, first to get its template and then
        /// to get a new label.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return Fields
                .ChangeBy("OutsideTermID", x => (x as FieldConfiguration).WithTemplate("{{OutsideTermTitle}}"))
                .ChangeBy("OutsideCourseID", x => (x as FieldConfiguration).WithTemplate("{{OutsideCourseTitle}}"))
                .ChangeBy("OutsideCourseID", x => x.WithLabel(LabelConfiguration.TextOnly("Transfer Course")))
                .ChangeBy("AssessmentDisplay", x => x.WithLabel(LabelConfiguration.TextOnly("Grade, Mark, or Assessment Earned")));
        }

        /// <summary>
        /// Only the label is replaced; the base layout is otherwise returned unchanged.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.Label = LabelConfiguration.TextOnly("Edit Grade, Mark, or Assessment Earned");
            return layout;
        }

        /// <summary>
        /// Builds the starting record for the new form. It wraps a fresh App record in a Full
        /// object and copies OutsideSuperTermID from the request parameters.
        /// </summary>
        public override MethodConfiguration NewMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod(p =>
                {
                    // The cast to object makes overload resolution pick a Full constructor that
                    // accepts object.
                    return new OutsideAssessment.Full((object)OutsideAssessment.App.New())
                    {
                        OutsideSuperTermID = p.GetValueOr<Guid?>("OutsideSuperTermID"),
                    };
                });
            }
        }

        /// <summary>
        /// The course label gains an HTML note about recreating courses. A hidden
        /// OutsideSuperTermID field is appended so the value set in NewMethodConfiguration stays on
        /// the form.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return Fields
                .ChangeBy("OutsideCourseID", x => x.WithLabel(LabelConfiguration.TextOnly("Transfer Course<br />(NOTE: If you are recreating a course to make changes to it, do not select it from the dropdown below. Instead recreate it from scratch by clicking the blue plus icon on the right.)")))
                .AddTo(FieldConfiguration.Hidden("OutsideSuperTermID"));
        }
        /// <summary>
        /// The base list is built first and OutsideSuperTermID is appended to it, so the key
        /// travels with the new form's data.
        /// </summary>
        public override List<string> AdjustNewFormDataFields(List<string> DataFields)
        {
            return base.AdjustNewFormDataFields(DataFields)
                .AddTo("OutsideSuperTermID");
        }

        /// <summary>
        /// Rebuilds a new form around the core requirement cascade. Layout must be a
        /// FormConfiguration with at least one item: the as cast gives null otherwise, and RemoveAt
        /// would then fail. The first item, whatever it is, is dropped and the three cascade fields
        /// are appended, all not required on this form.
        /// </summary>
        public LayoutConfiguration ChangeNewForOutsideTermForm(LayoutConfiguration Layout)
        {
            FormConfiguration layout = Layout as FormConfiguration;

            layout.Items.RemoveAt(0);
            // Data awareness clears each lower level when the level above changes. Picking a new
            // core requirement empties the join, and picking a new join empties the area, so a
            // stale child ID is not kept.
            layout.Items.Add(new FH(new FFH
            {
                FieldConfiguration.Auto("CoreRequirementID").WithRequired(false),
                FieldConfiguration.Auto("CoreRequirementJoinID").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "CoreRequirementID", Value = "null", Type = DataAwareChangeTypeEnum.Clear }).WithRequired(false),
				FieldConfiguration.Auto("CoreRequirementAreaID").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "CoreRequirementJoinID", Value = "null", Type = DataAwareChangeTypeEnum.Clear }).WithRequired(false),
            }));
            // The label is set through the Layout parameter, which is the same object as the cast
            // layout. The template block reads Abbreviation from the __view context.
            Layout.Label = LabelConfiguration.TextOnly("<div class='tw-info-header'>Add Transfer Course to Transfer Term <b>{{#with __view}}{{Abbreviation}}{{/with}}</b></div>");
            return Layout;
        }

        #region Domain

		/// <summary>
		/// Primary key: a new key is generated for each new record, and the field is hidden and
		/// disabled so users never enter it.
		/// </summary>
		[PrimaryKey, IsRequired, DoNotEncode, Hidden, Disabled]
		[NewValue(NewValue.SpecialValue.NewPrimaryKey)]
		[NiceName("Outside Assessment")]
		[Sortable, DataField]
		public virtual System.Guid OutsideAssessmentID { get; set; }
		/// <summary>
		/// Required course key. The ForeignKey shows the course's Title under the
		/// OutsideCourseTitle name.
		/// </summary>
		[ForeignKey(typeof(OutsideCourse), "Title", "OutsideCourseTitle", "Outside Course")]
		[PicklistField(PicklistName = typeof(OutsideCourse.OutsideCoursePickList), Mode = PicklistMode.GridAwareAutoFilter)]
		[IsRequired]
		[NiceName("Outside Course")]

		[Sortable, DataField, DoNotEncode]
		public virtual System.Guid OutsideCourseID { get; set; }
		/// <summary>
		/// Display title for the course key. The grid shows it, sorts by it first, and the edit
		/// form's course template renders it.
		/// </summary>
		[DataField, Sortable, Searchable]
		[NiceName("Outside Course")]

		public string OutsideCourseTitle { get; set; }
		/// <summary>
		/// Required term key. The ForeignKey shows the term's Abbreviation under the
		/// OutsideTermTitle name.
		/// </summary>
		[ForeignKey(typeof(OutsideTerm), "Abbreviation", "OutsideTermTitle", "Outside Term")]
		[PicklistField(PicklistName = typeof(OutsideTerm.OutsideTermPickList), Mode = PicklistMode.GridAwareAutoFilter)]
		[IsRequired]
		[NiceName("Outside Term")]

		[Sortable, DataField, DoNotEncode]
		public virtual System.Guid OutsideTermID { get; set; }
		/// <summary>
		/// Display title for the term key. The edit form's term template renders it.
		/// </summary>
		[DataField, Sortable, Searchable]
		[NiceName("Outside Term")]

		public string OutsideTermTitle { get; set; }
		/// <summary>
		/// The grade text itself. New records start with an empty string, so IsRequired makes the
		/// user fill it in; StringLength caps it at 20 characters.
		/// </summary>
		[IsRequired, DataField, Sortable, DoNotEncode, Searchable]
		[NiceName("Assessment Display")]
		[StringLength(20)]
		[NewValue("")]
		public virtual string AssessmentDisplay { get; set; }
		/// <summary>
		/// Set to the current date and time when a record is created. It is disabled, so the form
		/// shows it without letting users change it.
		/// </summary>
		[DataField, Sortable, DoNotEncode, Disabled]
		[IsRequired]
		[NiceName("Created")]
		[NewValue(NewValue.SpecialValue.NewDateTime)]

		public virtual System.DateTime Created { get; set; }
		/// <summary>
		/// Nullable and not required, so a record can exist without a creating user.
		/// </summary>
		[DataField, Sortable, DoNotEncode, Disabled]
		[NiceName("Created By")]

		public virtual System.Guid? CreatedBy { get; set; }
		/// <summary>
		/// Also set to the current date and time on new records; disabled on forms.
		/// </summary>
		[DataField, Sortable, DoNotEncode, Disabled]
		[IsRequired]
		[NiceName("Modified")]
		[NewValue(NewValue.SpecialValue.NewDateTime)]

		public virtual System.DateTime Modified { get; set; }
		/// <summary>
		/// Nullable like CreatedBy.
		/// </summary>
		[DataField, Sortable, DoNotEncode, Disabled]
		[NiceName("Modified By")]

		public virtual System.Guid? ModifiedBy { get; set; }
		#endregion

        #region Outside Term

        /// <summary>
        /// Grid state for assessments of one outside term. It reuses the adjusted base Grid, loads
        /// rows with OutsideAssessment.App.GetByOutsideTermID, and matches the operated-on item
        /// through OutsideTermID.
        /// </summary>
        public virtual StateConfiguration ForOutsideTerm
        {
            get
            {
                var _Grid = RunAdjustment(Grid);
                _Grid.Command = "FOROUTSIDETERM";
                _Grid.LayoutCommand = "FOROUTSIDETERMFORM";
                _Grid.Method = MethodConfiguration.MethodInvoke(typeof(OutsideAssessment.App), "GetByOutsideTermID");
                _Grid.OperatingOnTypeMatchPropertyName = "OutsideTermID";
                return _Grid;
            }
        }

        /// <summary>
        /// Term-scoped grid layout, derived from the adjusted base GridForm. Every command that
        /// would lead back to the generic screens is renamed to its term variant.
        /// </summary>
        public virtual LayoutConfiguration ForOutsideTermForm
        {
            get
            {
                var _GridForm = RunAdjustment(GridForm);
                _GridForm.LayoutCommand = "FOROUTSIDETERMFORM";

                // Each grid item in the form is changed. The term column is removed, and Delete
                // becomes the Remove entry for DeleteForOutsideTerm. Double-click opens
                // EditForOutsideTerm, which is also inserted after Edit. The generic Edit entry is
                // retitled last. The inserted entry has a different property name, so the retitle
                // does not touch it.
                _GridForm
                    .Items
                    .ChangeBy(a => (a as GridConfiguration) != null,
                        a =>
                        {
                            var grid = a as GridConfiguration;
                            grid.ColumnSetup.RemoveBy("OutsideTermTitle");
                            grid.ContextMenu
                                .ChangeBy(x => x.PropertyName == "Delete",
                                    x =>
                                    {
                                        x.PropertyName = "DeleteForOutsideTerm";
                                        x.Title = "Remove";
                                        return x;
                                    });
                            grid.DoubleClickPropertyName = "EditForOutsideTerm";
                            grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForOutsideTerm", Title = "Edit " });
                            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                            return grid;
                        }
                    );

                // New is routed to NewForOutsideTerm so records added here use the term-scoped
                // form.
                _GridForm.TopToolbar.ChangePropertyName("New", "NewForOutsideTerm");

                // The default sort is applied only when none has been set, so an existing
                // InitialSort is kept.
                if (_GridForm.InitialSort == null) AdjustGridSort(_GridForm);

                _GridForm.TopToolbar.ChangePropertyName("Delete", "DeleteForOutsideTerm");
                _GridForm.Label = LabelConfiguration.TextOnly("Outside Assessments");
                // Some layouts have no bottom toolbar, hence the null check before removing Tree.
                if (_GridForm.BottomToolbar != null) _GridForm.BottomToolbar.RemoveBy("Tree");
                _GridForm.FocusPropertyName = FirstFocusableField(_GridForm.Items);
                return _GridForm;
            }
        }

        /// <summary>
        /// Header text for the term-scoped new form, placed there by name in NewForOutsideTermForm;
        /// it shows the current term's Abbreviation.
        /// </summary>
        [TemplateField]
        public string NewForOutsideTermTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Outside Assessment to Outside Term <b>{{#with __view}}{{Abbreviation}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// New state whose command and layout point at the term-scoped new form; icon only, with no
        /// label text.
        /// </summary>
        public virtual StateConfiguration NewForOutsideTerm
        {
            get
            {
                var _New = RunAdjustment(New);
                _New.Command = "NEWFOROUTSIDETERM";
                _New.LayoutCommand = "NEWFOROUTSIDETERMFORM";
                _New.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return _New;
            }
        }

        /// <summary>
        /// New form for adding an assessment from a term's screen. The term field is removed, the
        /// header template goes first and OutsideAssessmentID is wrapped in a horizontal field set.
        /// Save-and-continue becomes save-and-new, also bound to Enter, for adding several in a
        /// row.
        /// </summary>
        public virtual LayoutConfiguration NewForOutsideTermForm
        {
            get
            {
                var _NewForm = RunAdjustment(NewForm);
                var _DefaultsFromGrid = new ParameterMap("OutsideAssessmentTitle", "OutsideAssessmentTitle");
                _NewForm.LayoutCommand = "NEWFOROUTSIDETERMFORM";
                _NewForm.Items.RemoveBy("OutsideTermID");
                _NewForm.Label.Text = "Add Outside Assessment to Outside Term";
                _NewForm.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForOutsideTermTemplate"));
                _NewForm.Items.ReplaceBy(
                    x => x.PropertyName == "OutsideAssessmentID",
                    new FieldSetConfiguration {
                     Label = LabelConfiguration.TextOnly("Find an existing Outside Assessment or create a new one..."),
                     Layout = FieldSetLayout.Horizontal,
                     Items = new List<LayoutFieldConfiguration> {
        					FieldConfiguration.Auto("OutsideAssessmentID").WithSize(SizeConfiguration.Anchor95)
        				}
                	}
				);
                _NewForm.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                _NewForm.TopToolbar.SetEnter("SaveNewAndNew");
                _NewForm.FocusPropertyName = FirstFocusableField(_NewForm.Items);
                return _NewForm;
            }
        }

        /// <summary>
        /// Edit state that opens the term-scoped edit form; icon only.
        /// </summary>
        public virtual StateConfiguration EditForOutsideTerm
        {
            get
            {
                var _Edit = RunAdjustment(Edit);
                _Edit.Command = "EDITFOROUTSIDETERM";
                _Edit.LayoutCommand = "EDITFOROUTSIDETERMFORM";
                _Edit.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return _Edit;
            }
        }

        /// <summary>
        /// Edit form without the term field; MarkFirstFocusField then marks the field to focus on
        /// the remaining items.
        /// </summary>
        public virtual LayoutConfiguration EditForOutsideTermForm
        {
            get
            {
                var _EditForm = RunAdjustment(EditForm);
                _EditForm.LayoutCommand = "EDITFOROUTSIDETERMFORM";
                _EditForm.Items.RemoveBy("OutsideTermID");
                MarkFirstFocusField(_EditForm.Items);
                return _EditForm;
            }
        }

        /// <summary>
        /// Delete action under its own command, labelled Remove.
        /// </summary>
        public virtual ActionConfiguration DeleteForOutsideTerm
        {
            get
            {
                var _Delete = RunAdjustment(Delete);
                _Delete.Command = "DELETEFOROUTSIDETERM";
                _Delete.Label.Text = "Remove";
                return _Delete;
            }
        }
        #endregion

        #region Outside Course

        /// <summary>
        /// Course-scoped grid state, mirroring ForOutsideTerm. Rows come from GetByOutsideCourseID
        /// and are matched on OutsideCourseID.
        /// </summary>
        public virtual StateConfiguration ForOutsideCourse
        {
            get
            {
                var _Grid = RunAdjustment(Grid);
                _Grid.Command = "FOROUTSIDECOURSE";
                _Grid.LayoutCommand = "FOROUTSIDECOURSEFORM";
                _Grid.Method = MethodConfiguration.MethodInvoke(typeof(OutsideAssessment.App), "GetByOutsideCourseID");
                _Grid.OperatingOnTypeMatchPropertyName = "OutsideCourseID";
                return _Grid;
            }
        }

        /// <summary>
        /// Mirrors ForOutsideTermForm for courses: same grid, context menu and toolbar changes,
        /// with the course names in place of the term names.
        /// </summary>
        public virtual LayoutConfiguration ForOutsideCourseForm
        {
            get
            {
                var _GridForm = RunAdjustment(GridForm);
                _GridForm.LayoutCommand = "FOROUTSIDECOURSEFORM";

                _GridForm
                    .Items
                    .ChangeBy(a => (a as GridConfiguration) != null,
                        a =>
                        {
                            var grid = a as GridConfiguration;
                            // The course title column is removed because every row here shares the
                            // one course.
                            grid.ColumnSetup.RemoveBy("OutsideCourseTitle");
                            grid.ContextMenu
                                .ChangeBy(x => x.PropertyName == "Delete",
                                    x =>
                                    {
                                        x.PropertyName = "DeleteForOutsideCourse";
                                        x.Title = "Remove";
                                        return x;
                                    });
                            grid.DoubleClickPropertyName = "EditForOutsideCourse";
                            grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForOutsideCourse", Title = "Edit " });
                            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                            return grid;
                        }
                    );

                // New and Delete are routed to their course variants, the same as in the term
                // region.
                _GridForm.TopToolbar.ChangePropertyName("New", "NewForOutsideCourse");

                if (_GridForm.InitialSort == null) AdjustGridSort(_GridForm);

                _GridForm.TopToolbar.ChangePropertyName("Delete", "DeleteForOutsideCourse");
                _GridForm.Label = LabelConfiguration.TextOnly("Outside Assessments");
                if (_GridForm.BottomToolbar != null) _GridForm.BottomToolbar.RemoveBy("Tree");
                _GridForm.FocusPropertyName = FirstFocusableField(_GridForm.Items);
                return _GridForm;
            }
        }

        /// <summary>
        /// Header for the course-scoped new form; it shows the current course's Title rather than
        /// an abbreviation.
        /// </summary>
        [TemplateField]
        public string NewForOutsideCourseTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Outside Assessment to Outside Course <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// New state that opens the course-scoped new form; icon only.
        /// </summary>
        public virtual StateConfiguration NewForOutsideCourse
        {
            get
            {
                var _New = RunAdjustment(New);
                _New.Command = "NEWFOROUTSIDECOURSE";
                _New.LayoutCommand = "NEWFOROUTSIDECOURSEFORM";
                _New.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return _New;
            }
        }

        /// <summary>
        /// Mirrors NewForOutsideTermForm, but the course field is removed instead of the term
        /// field, since the course comes from the screen it was opened from.
        /// </summary>
        public virtual LayoutConfiguration NewForOutsideCourseForm
        {
            get
            {
                var _NewForm = RunAdjustment(NewForm);
                var _DefaultsFromGrid = new ParameterMap("OutsideAssessmentTitle", "OutsideAssessmentTitle");
                _NewForm.LayoutCommand = "NEWFOROUTSIDECOURSEFORM";
                _NewForm.Items.RemoveBy("OutsideCourseID");
                _NewForm.Label.Text = "Add Outside Assessment to Outside Course";
                _NewForm.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForOutsideCourseTemplate"));
                _NewForm.Items.ReplaceBy(
                    x => x.PropertyName == "OutsideAssessmentID",
                    new FieldSetConfiguration {
                     Label = LabelConfiguration.TextOnly("Find an existing Outside Assessment or create a new one..."),
                     Layout = FieldSetLayout.Horizontal,
                     Items = new List<LayoutFieldConfiguration> {
        					FieldConfiguration.Auto("OutsideAssessmentID").WithSize(SizeConfiguration.Anchor95)
        				}
                	}
				);
                _NewForm.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                _NewForm.TopToolbar.SetEnter("SaveNewAndNew");
                _NewForm.FocusPropertyName = FirstFocusableField(_NewForm.Items);
                return _NewForm;
            }
        }

        /// <summary>
        /// Edit state that opens the course-scoped edit form; icon only.
        /// </summary>
        public virtual StateConfiguration EditForOutsideCourse
        {
            get
            {
                var _Edit = RunAdjustment(Edit);
                _Edit.Command = "EDITFOROUTSIDECOURSE";
                _Edit.LayoutCommand = "EDITFOROUTSIDECOURSEFORM";
                _Edit.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return _Edit;
            }
        }

        /// <summary>
        /// Edit form without the course field, focused on its first remaining field.
        /// </summary>
        public virtual LayoutConfiguration EditForOutsideCourseForm
        {
            get
            {
                var _EditForm = RunAdjustment(EditForm);
                _EditForm.LayoutCommand = "EDITFOROUTSIDECOURSEFORM";
                _EditForm.Items.RemoveBy("OutsideCourseID");
                MarkFirstFocusField(_EditForm.Items);
                return _EditForm;
            }
        }

        /// <summary>
        /// Delete action under its own command, labelled Remove.
        /// </summary>
        public virtual ActionConfiguration DeleteForOutsideCourse
        {
            get
            {
                var _Delete = RunAdjustment(Delete);
                _Delete.Command = "DELETEFOROUTSIDECOURSE";
                _Delete.Label.Text = "Remove";
                return _Delete;
            }
        }
        #endregion
        /// <summary>
        /// Key columns have zero width and title columns 120, so rows carry the IDs while users see
        /// course, term and grade.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList {
					{ "OutsideAssessmentID", 0 },
					{ "OutsideCourseTitle", 120 },
					{ "OutsideCourseID", 0 },
					{ "OutsideTermTitle", 120 },
					{ "OutsideTermID", 0 },
					{ "AssessmentDisplay", 120 },
				};
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Outside Assessments";
            }
        }

        /// <summary>
        /// Default order is course title ascending; the scoped grid forms apply a default sort only
        /// when none is set.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy
                {
                    PropertyName = "OutsideCourseTitle",
                    Direction = SortDirection.Ascending
                };
            }
        }

        public override string EditFormTitle
        {
            get
            {
                return "Edit Outside Assessment";
            }
        }

        /// <summary>
        /// The edit form starts from the new form's fields, using OverrideNewFormItems when it is
        /// not null and otherwise the adjusted NewFormFields. It then appends a 400-high tab with
        /// the core requirement link subview and a modification tab keyed by OutsideAssessmentID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // ToList gives a list the tab can be appended to.
                var Fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields.ToList());
                Fields
                    .Add(new TabConfiguration
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration> {
                            SubviewConfiguration.SimpleAsFit("Core Requirement Area Join Outside Courses", typeof(CoreRequirementAreaJoinOutsideCourseView), "FOROUTSIDEASSESSMENT") ,
                            GetModifiableTab("OutsideAssessmentID")
                        }
                    });
                return Fields;
            }
        }

        /// <summary>
        /// Adds the audit fields and the two title fields to the new form's data fields, skipping
        /// any already present. Example: starting from OutsideAssessmentID, the result is
        /// OutsideAssessmentID, Created, CreatedBy, Modified, ModifiedBy, OutsideCourseTitle,
        /// OutsideTermTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var toCheck = NewFormAdditionalDataFields;
                var builder = toCheck.ToList();

if (!builder.Contains("Created")) builder.Add("Created");
if (!builder.Contains("CreatedBy")) builder.Add("CreatedBy");
if (!builder.Contains("Modified")) builder.Add("Modified");
if (!builder.Contains("ModifiedBy")) builder.Add("ModifiedBy");
 
 // The titles are loaded so the edit form's course and term templates have text to render.
 if (!builder.Contains("OutsideCourseTitle")) builder.Add("OutsideCourseTitle");
 if (!builder.Contains("OutsideTermTitle")) builder.Add("OutsideTermTitle");
                toCheck = builder.ToArray();

                return toCheck;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add Outside Assessment";
            }
        }

        /// <summary>
        /// Only course, term and grade are input fields. The key travels through
        /// NewFormAdditionalDataFields instead.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration> {
					FieldConfiguration.Auto("OutsideCourseID"),
					FieldConfiguration.Auto("OutsideTermID"),
					FieldConfiguration.Auto("AssessmentDisplay"),
				};
            }
        }

        /// <summary>
        /// The key rides along as data, not as a visible field, and EditFormAdditionalDataFields
        /// builds on this list.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { "OutsideAssessmentID" };
            }
        }
    }
}
