/*
 * Defines the admin screens for records that link one course to one core requirement area, as
 * attribute-decorated properties and layout, state and action configurations for the framework to
 * render. There are two mirrored sets of screens. One lists, adds and removes the courses of an
 * area, and the other lists the areas a course belongs to. A mass-add flow fills the Courses list
 * from a course-picker subview, and the DoMassAdd action adds each checked course to the area.
 * Most screens copy a base grid, form or delete configuration through RunAdjustment, then rename
 * commands, swap toolbar and context-menu entries, and drop columns or fields that the parent
 * context already fixes. The ChangeFor... methods take an existing layout and edit it in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using System.ComponentModel;
using System.Reflection.Emit;
using System.Web.Configuration;
using Extension = Galsanex.Common.Lib.Extension;


namespace Galsanex.Platform.Application.Views
{
    public class CoreRequirementAreaJoinCourseView : CrudViewBaseSimple<CoreRequirementAreaJoinCourse, CoreRequirementAreaJoinCourse.Full, CoreRequirementAreaJoinCourse.App, Galsanex.Platform.Application.Data.tw_CoreRequirementAreaJoinCourse, Guid>
    {
        #region Properties

        #region MassAdd
        /// <summary>
        /// Filled by the "Find Courses" subview of MassAddForm, which binds to this property by
        /// name; DoMassAdd reads the same list back as the "Courses" parameter and only acts on
        /// entries whose Include flag is set.
        /// </summary>
        [DataField]
        public List<Course.Full> Courses { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Core Requirement")]
        public string CoreRequirementTitle { get; set; }

        /// <summary>
        /// First link in the chain used by ChangeNewForCourseForm: picking a core requirement here
        /// feeds the CoreRequirementJoinID picklist through its DynamicPropertyName.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(CoreRequirement.CoreRequirementPickList), Mode = PicklistMode.ForeignKey)]
        [NiceName("Choose a Core Requirement")]
        public Guid? CoreRequirementID { get; set; }

        /// <summary>
        /// The picklist's options depend on the current CoreRequirementID value, given as
        /// DynamicPropertyName, and this value in turn drives the CoreRequirementAreaID picklist
        /// further down.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(CoreRequirementJoinsForCoreRequirementPickList), Mode = PicklistMode.ForeignKey, DynamicPropertyName = "CoreRequirementID")]
        [NiceName("Choose the Core Requirement Program or Program Group to add the Course to")]
        public Guid? CoreRequirementJoinID { get; set; }

        [DataField]
        [NiceName("Course's Term")]
        public string CourseTermTitle { get; set; }
        /// <summary>
        /// Bound to the "By Term" picklist that ChangeForCoreRequirementAreaForm adds to the grid
        /// toolbar.
        /// </summary>
        [DataField]
        [NiceName("Term")]
        public Guid? CourseTermID { get; set; }

        /// <summary>
        /// Read-only and computed from the transform object rather than from stored state, so it
        /// has no setter.
        /// </summary>
        [DataField]
        [NiceName("Description")]
        public string CoreRequirementJoinDescription
        {
            get
            {
                // The text depends on CaptureType: "Program" with ProgramTitle "Biology" gives
                // "Program: Biology", "Program Group" gives "Program Group: " plus
                // ProgramGroupTitle, and any other value, including null, gives an empty string.
                var captureType = GetFromTransformObject<string>("CaptureType");
                if (captureType == "Program")
                    return $"Program: {GetFromTransformObject<string>("ProgramTitle")}";
                else
                if (captureType == "Program Group")
                        return $"Program Group: {GetFromTransformObject<string>("ProgramGroupTitle")}";
                return "";
            }
        }




        [DataField]
        [Searchable]
        public string CaptureType { get; set; }

        [DataField]
        [Searchable]
        public string ProgramTitle { get; set; }

        [DataField]
        [Searchable]
        public string ProgramGroupTitle { get; set; }

        /// <summary>
        /// Opens MASSADDFORM for a core requirement area. The area is loaded through
        /// CoreRequirementArea.App.GetFull, with the current CoreRequirementAreaID passed as its
        /// PrimaryKeyID parameter.
        /// </summary>
        public StateConfiguration MassAdd
        {
            get
            {
                var config = new StateConfiguration();
                config.Command = "MASSADD";
                config.LayoutCommand = "MASSADDFORM";
                config.Label = LabelConfiguration.TextAndIcon("Mass Add", "tw-icon-addnew");
                config.Method = MethodConfiguration.MethodInvoke(typeof(CoreRequirementArea.App), "GetFull");
                // Maps CoreRequirementAreaID to the PrimaryKeyID parameter, so the form opens on
                // the area the user is working in.
                config.ParameterMapping = new ParameterMap("CoreRequirementAreaID", "PrimaryKeyID");
                return config;
            }
        }

        /// <summary>
        /// Toolbar action on MASSADDFORM that adds every checked course from the subview to the
        /// area and collects the failures into one message rather than stopping at the first.
        /// </summary>
        public ActionConfiguration DoMassAdd
        {
            get
            {
                var action = new ActionConfiguration();
                action.Command = "DOMASSADD";
                action.Label = LabelConfiguration.TextAndIcon("Add Checked", "tw-icon-save");
                // A selection is required, and the first row is selected automatically.
                action.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                // Marked as a data change on CoreRequirementAreaJoinCourse, so views working on
                // this type are flagged as affected.
                action.CausesDataChange = true;
                action.OperatingOnTypes = new List<Type> { typeof(CoreRequirementAreaJoinCourse) };
                action.Method = MethodConfiguration.LambdaMethod(new Func<ParameterDictionary, object>(p =>
                {
                    // Starts as success and stays so even when some adds fail; failures are
                    // reported only through the Message text.
                    var result = ValidationResultCollection.Success;
                    var courses = p.GetValueOr<List<Course.Full>>("Courses", null);
                    var coreRequirementAreaID = p.GetValueOr<Guid?>("CoreRequirementAreaID", null);
                    // A null or empty Courses list skips all work and returns the untouched
                    // success result.
                    if (courses != null && courses.Count > 0)
                    {
                        string errors = "";
                        foreach (var course in courses)
                        {
                            // Unchecked courses are skipped, so only rows the user ticked in the
                            // subview reach AddTo.
                            if (course.Include)
                            {
                                // Each checked course gets its own AddTo call, so earlier
                                // successes stay in place when a later course fails.
                                var added = CoreRequirementAreaJoinCourse.App.AddTo(coreRequirementAreaID.Value, course.CourseID);
                                if (!added.WasSuccessful)
                                {
                                    // Only the first entry of ExceptionsWarningsAndFatals is kept
                                    // per failed course, and each is ended with an HTML line
                                    // break.
                                    errors = errors + added.ExceptionsWarningsAndFatals[0].Message + "<br/>";
                                }
                            }
                        }
                        // Example: three checked courses where one fails with "Already linked"
                        // give the message "Some courses could not be added:<br/>Already
                        // linked<br/>"; if none fail, no message is set.
                        if (!string.IsNullOrEmpty(errors))
                        {
                            result.Message = "Some courses could not be added:<br/>" + errors;
                        }
                    }
                    return result;
                }));
                return action;
            }
        }

        /// <summary>
        /// The layout behind the MassAdd state. It shows the area description over a course-picker
        /// grid and offers only DoMassAdd and Close.
        /// </summary>
        public LayoutConfiguration MassAddForm
        {
            get
            {
                var form = new FormConfiguration();
                form.LayoutCommand = "MASSADDFORM";
                // Besides the area's own fields, this includes "Courses", so the subview's checked
                // rows are sent back with the form.
                form.DataFields = new List<string> { "CoreRequirementAreaID", "CoreRequirementTitle", "Description", "CaptureType", "ProgramTitle", "ProgramGroupTitle", "ProgramID", "ProgramGroupID", "Courses" };
                form.UseForceListForSubViewProperties = true;
                // Set to ignore dirty state, so closing the form after picking courses does not
                // treat the picks as unsaved edits.
                form.IgnoreDirty = true;
                form.TopToolbar = new List<ToolbarItemConfiguration>
                                    {
                                        ToolbarItemConfiguration.Action("DoMassAdd"), ToolbarItemConfiguration.Action("Close")
                                    };
                form.Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("{{Description}}"),
                    SubviewConfiguration.Simple("Find Courses", typeof(CourseView), "FORCOREREQUIREMENTAREASELECT", "BAREGRIDFORM").WithPropertyName("Courses")
                };
                return form;
            }
        }

        /// <summary>
        /// Edits the layout passed in and returns that same instance, so the caller's layout object
        /// is changed too.
        /// </summary>
        public LayoutConfiguration ChangeForCoreRequirementAreaForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("CourseTermTitle");
            // The note is inserted at index 0, so it appears above every existing item, grid
            // included.
            layout.Items.InsertAt(0, FieldConfiguration.TemplateField("<b>Note:</b> Courses are added to Course Requirement Areas by editing the Course and going to the Core Requirement Areas tab."));
            // The single-add toolbar entry is replaced by MassAdd, so from this screen courses are
            // added through the mass-add form.
            layout.TopToolbar.ChangePropertyName("NewForCoreRequirementArea", "MassAdd");
            // The term picklist writes to CourseTermID and is labelled "By Term"; the remaining
            // arguments are passed through to ToolbarItemConfiguration.Picklist as they stand.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(Term.TermPickList), "CourseTermID", PrimitiveType.Guid, "By Term", 100, true, false, false, true));
            // Only the first grid in the items gets the extra term column.
            var grid = layout.Items.GetFirstGrid();
            grid.ColumnSetup.Add(GridColumnConfiguration.Simple("CourseTermTitle", 100));
            return layout;
        }

        /// <summary>
        /// Rebuilds the first grid's columns from scratch for the course-side listing. The join ID
        /// stays as a zero-width column, and the area, description and core requirement titles are
        /// shown.
        /// </summary>
        public LayoutConfiguration ChangeForCourseForm(LayoutConfiguration layout)
        {
            // Adds the fields that CoreRequirementJoinDescription reads, so the description column
            // has data to build from.
            layout.DataFields.AddRange(new[] { "CoreRequirementTitle", "CoreRequirementJoinDescription", "CaptureType", "ProgramTitle", "ProgramGroupTitle" });
            var grid = layout.Items.GetFirstGrid();
            grid.ColumnSetup = new List<GridColumnConfiguration>
            {
                GridColumnConfiguration.Simple("CoreRequirementAreaJoinCourseID", 0),
                GridColumnConfiguration.Simple("CoreRequirementAreaTitle", 100),
                GridColumnConfiguration.Simple("CoreRequirementJoinDescription", 100),
                GridColumnConfiguration.Simple("CoreRequirementTitle", 100)
            };
            return layout;
        }

        /// <summary>
        /// Replaces every item with a three-step cascade. Each picklist is hidden until the one
        /// before it has a value, because each is filtered by that earlier value through
        /// DynamicPropertyName.
        /// </summary>
        public LayoutConfiguration ChangeNewForCourseForm(LayoutConfiguration layout)
        {
            layout.FocusPropertyName = "CoreRequirementID";
            layout.DataFields.Add("CoreRequirementID");
            layout.Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.Auto("CoreRequirementID"),
                FieldConfiguration.Auto("CoreRequirementJoinID")
                    .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "CoreRequirementID", Value = "null", Type = DataAwareChangeTypeEnum.Hide }),
                FieldConfiguration.Auto("CoreRequirementAreaID")
                    .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "CoreRequirementJoinID", Value = "null", Type = DataAwareChangeTypeEnum.Hide })
            };
            return layout;
        }

        #endregion MassAdd

        #region CoreRequirementAreaJoinCourse

        #region Fields

        #region CoreRequirementAreaJoinCourseID
        /// <summary>
        /// Given a fresh Guid on creation and shown as hidden and disabled, so users never enter
        /// it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired()]
        [NiceName("Core Requirement Area Join Course")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [Hidden()]
        [Disabled]
        public virtual Guid CoreRequirementAreaJoinCourseID { get; set; }
        #endregion CoreRequirementAreaJoinCourseID

        #region CoreRequirementAreaID

        /// <summary>
        /// UniqueValue with UniqueOnPropertyName "CourseID" makes the pair of area and course
        /// unique, so the same course cannot be linked to the same area twice. The picklist is
        /// filtered by CoreRequirementJoinID.
        /// </summary>
        [PicklistField(PicklistName = typeof(CoreRequirementAreasForCoreRequirementJoinPickList), Mode = PicklistMode.ForeignKey,
            DynamicPropertyName = "CoreRequirementJoinID")]
        [ForeignKey(typeof(CoreRequirementArea), "Title", "CoreRequirementAreaTitle", "Core Requirement Area")]
        [IsRequired()]
        [NiceName("Core Requirement Area")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [UniqueValue(UniqueOnPropertyName = "CourseID")]

        public virtual Guid CoreRequirementAreaID { get; set; }

        #endregion CoreRequirementAreaID

        #region CoreRequirementAreaTitle
        [DataField()]
        [Sortable()]
        [Searchable()]
        [NiceName("Core Requirement Area")]
        public string CoreRequirementAreaTitle { get; set; }
        #endregion CoreRequirementAreaTitle

        #region CourseID
        [PicklistField(PicklistName = typeof(Course.CoursePickList), Mode = PicklistMode.ForeignKey)]
        [ForeignKey(typeof(Course), "Title", "CourseTitle", "Course")]
        [IsRequired()]
        [NiceName("Course")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        public virtual Guid CourseID { get; set; }
        #endregion CourseID

        #region CourseTitle
        [DataField()]
        [Sortable()]
        [Searchable()]
        [NiceName("Course")]
        public string CourseTitle { get; set; }
        #endregion CourseTitle

        #region Created
        /// <summary>
        /// Set to the current date and time when a new record is created, and shown disabled.
        /// </summary>
        [IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        public virtual DateTime Created { get; set; }
        #endregion Created

        #region CreatedBy
        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }
        #endregion CreatedBy

        #region Modified
        /// <summary>
        /// Initialized like Created; the shown code only sets it on creation.
        /// </summary>
        [IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        public virtual DateTime Modified { get; set; }
        #endregion Modified

        #region ModifiedBy
        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        #endregion ModifiedBy



        #endregion

        #region StateConfigurations

        #region ForCoreRequirementArea
        /// <summary>
        /// Grid state for listing the courses of one area, loaded through
        /// GetByCoreRequirementAreaID and matched on CoreRequirementAreaID.
        /// </summary>
        public virtual StateConfiguration ForCoreRequirementArea
        {
            get
            {
                var config = RunAdjustment(Grid);
                config.Command = "FORCOREREQUIREMENTAREA";
                config.LayoutCommand = "FORCOREREQUIREMENTAREAFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(CoreRequirementAreaJoinCourse.App), "GetByCoreRequirementAreaID");
                config.OperatingOnTypeMatchPropertyName = "CoreRequirementAreaID";
                var optypes = config.OperatingOnTypes ?? new List<Type>();
                // Course and CoreRequirementArea are each added once and only if not already
                // listed, so running the adjustment again does not add duplicates.
                if (!optypes.Contains(typeof(Course))) { optypes.Add(typeof(Course)); }
                if (!optypes.Contains(typeof(CoreRequirementArea))) { optypes.Add(typeof(CoreRequirementArea)); }
                return config;
            }
        }
        #endregion ForCoreRequirementArea

        #region ForCoreRequirementAreaForm
        /// <summary>
        /// Adapts the standard grid form for use inside an area screen. Removes, edits and new
        /// entries are rerouted to the area-specific commands and view links.
        /// </summary>
        public virtual LayoutConfiguration ForCoreRequirementAreaForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORCOREREQUIREMENTAREAFORM";
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                    {
                        var gridConfig = a as GridConfiguration;

                        // The area column is dropped because every row here belongs to the same
                        // area.
                        gridConfig.ColumnSetup.RemoveBy("CoreRequirementAreaTitle");
                        gridConfig.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                            {
                                x.PropertyName = "DeleteForCoreRequirementArea";
                                x.Title = "Remove";
                                return x;
                            });

                        // Double-clicking a row opens EditForCoreRequirementAreaForm, the view
                        // link that launches CourseView in EDIT mode.
                        gridConfig.DoubleClickPropertyName = "EditForCoreRequirementAreaForm";

                        // fix the edit title
                        gridConfig.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", 
                            new ContextMenuConfiguration { PropertyName = "EditForCoreRequirementAreaForm", Title = "Edit Course" });

                        // This step only matches PropertyName "Edit", so the "Edit Course" entry
                        // inserted just before it keeps its own title.
                        gridConfig.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                        {
                            x.Title = "Edit Relationship to Course";
                            return x;
                        });
                        
                        return gridConfig;
                    });

                layout.TopToolbar.ChangePropertyName("New", "NewForCoreRequirementArea");
                // AdjustGridSort is only applied when the base form brought no initial sort of its
                // own.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                // The view-link button is placed before the existing Edit button; if no toolbar
                // item is named "Edit", its placement depends on InsertBefore.
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForCoreRequirementAreaForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForCoreRequirementArea");
                layout.Label = LabelConfiguration.TextOnly("Using this Core Requirement Area");
                // The Tree button is removed only when a bottom toolbar exists.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                // Computed after all item changes, so focus goes to a field that is still in the
                // final layout.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        #endregion ForCoreRequirementAreaForm


        #region NewForCoreRequirementArea

        #region NewForCoreRequirementAreaTemplate
        /// <summary>
        /// A Handlebars header; the {{#with __view}} block takes Title from the __view context
        /// object.
        /// </summary>
        [TemplateField]
        public string NewForCoreRequirementAreaTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Course to Core Requirement Area <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        #endregion NewForCoreRequirementAreaTemplate

        /// <summary>
        /// Copy of the New state that opens NEWFORCOREREQUIREMENTAREAFORM, with an icon-only label.
        /// </summary>
        public virtual StateConfiguration NewForCoreRequirementArea
        {
            get
            {
                var config = RunAdjustment(New);
                config.Command = "NEWFORCOREREQUIREMENTAREA";
                config.LayoutCommand = "NEWFORCOREREQUIREMENTAREAFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return config;
            }
        }
        #endregion NewForCoreRequirementArea

        #region NewForCoreRequirementAreaForm
        /// <summary>
        /// New-record form for adding a course to an area that is already chosen.
        /// </summary>
        public virtual LayoutConfiguration NewForCoreRequirementAreaForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                var parameterMap = new ParameterMap("Title", "CourseTitle");
                layout.LayoutCommand = "NEWFORCOREREQUIREMENTAREAFORM";
                // The area field is removed because this form is opened for one known area.
                layout.Items.RemoveBy("CoreRequirementAreaID");
                layout.Label.Text = "Add Course to Core Requirement Area";

                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCoreRequirementAreaTemplate"));
                
                // CourseID is swapped for a fieldset holding the same auto field at 95% width, so
                // the course picker sits under its own heading.
                layout.Items.ReplaceBy(x => x.PropertyName == "CourseID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Course or create a new one..."),
                    Layout = FieldSetLayout.Block,
                    Items =
                        new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("CourseID")
                                .WithSize(SizeConfiguration.Anchor95)
                        }
                });


                // Renames the save-and-continue button to SaveNewAndNew and binds Enter to it, so
                // several courses can be added in a row.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        #endregion NewForCoreRequirementAreaForm
        #endregion

        #region DeleteForCoreRequirementArea
        /// <summary>
        /// Delete copy with its own command. It starts from the overridden Delete, so it keeps the
        /// "Removing..." mask.
        /// </summary>
        public virtual ActionConfiguration DeleteForCoreRequirementArea
        {
            get
            {
                var config = RunAdjustment(Delete);
                config.Command = "DELETEFORCOREREQUIREMENTAREA";
                config.Label.Text = "Remove";
                return config;
            }
        }
        #endregion DeleteForCoreRequirementArea

        #region EditCourseForCoreRequirementAreaView

        #region EditFormForCourse

        #region HeaderForEdit
        [TemplateField]
        public string HeaderForEdit
        {
            get
            {
                // Uses CourseTitle and CoreRequirementAreaTitle, which
                // EditFormAdditionalDataFields adds to the loaded data.
                return @"<div style='padding: 10px;'>Course :&nbsp;&nbsp;<b>{{CourseTitle}}</b><br/><br/>Core Requirement Area:&nbsp;&nbsp;<b>{{CoreRequirementAreaTitle}}</b></div>";
            }
        }
        #endregion HeaderForEdit


        /// <summary>
        /// Builds the edit form from the new-form items, or from OverrideNewFormItems when set,
        /// then adds a header and navigation buttons and removes the two key pickers.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // Both buttons need a selected record and select the first one automatically;
                // EditForCourseForm opens CoreRequirementAreaView and
                // EditForCoreRequirementAreaForm opens CourseView.
                items.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70),
                        new List<LayoutFieldConfiguration>
                        {
                        FieldConfiguration.Button("EditForCourseForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                        FieldConfiguration.Button("EditForCoreRequirementAreaForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                        }));
                // Also inserted at index 0, after the buttons, so the final order is the header,
                // then the buttons row, then the remaining fields.
                items.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
                // Both keys are removed, so an existing link cannot be pointed at a different
                // course or area from this form.
                items.RemoveBy("CourseID");
                items.RemoveBy("CoreRequirementAreaID");

                // The modifiable fieldset is keyed on the record's ID and placed last.
                items.Add(GetModifiableFieldset("CoreRequirementAreaJoinCourseID"));
                
                return items;
            }
        }
        #endregion EditFormForCourse

        public override string EditFormTitle => "Edit  Course to Core Requirement Area ";

        /// <summary>
        /// Starts from the new-form extras, which hold the join ID, and appends the audit fields
        /// and the two titles. Each is added only if missing, so overlapping names are not
        /// duplicated.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var fields = NewFormAdditionalDataFields.ToList();
                if (!fields.Contains("Created")) fields.Add("Created");
                if (!fields.Contains("CreatedBy")) fields.Add("CreatedBy");
                if (!fields.Contains("Modified")) fields.Add("Modified");
                if (!fields.Contains("ModifiedBy")) fields.Add("ModifiedBy");
                if (!fields.Contains("CoreRequirementAreaTitle")) fields.Add("CoreRequirementAreaTitle");
                if (!fields.Contains("CourseTitle")) fields.Add("CourseTitle");
                return fields.ToArray();
            }
        }
        #endregion EditCourseForCoreRequirementAreaView

        #region DeleteForCourse
        /// <summary>
        /// Course-side counterpart of DeleteForCoreRequirementArea, with the same "Removing..."
        /// mask and "Remove" label.
        /// </summary>
        public virtual ActionConfiguration DeleteForCourse
        {
            get
            {
                var config = RunAdjustment(Delete);
                config.Command = "DELETEFORCOURSE";
                config.Label.Text = "Remove";
                return config;
            }
        }
        #endregion DeleteForCourse
        #endregion

        #region StateConfigurations

        #region ForCourse
        /// <summary>
        /// Grid state for listing the areas a course belongs to, loaded through GetByCourseID and
        /// matched on CourseID.
        /// </summary>
        public virtual StateConfiguration ForCourse
        {
            get
            {
                var config = RunAdjustment(Grid);
                config.Command = "FORCOURSE";
                config.LayoutCommand = "FORCOURSEFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(CoreRequirementAreaJoinCourse.App), "GetByCourseID");
                config.OperatingOnTypeMatchPropertyName = "CourseID";
                // Course and CoreRequirementArea are each added only if not already listed.
                var optypes = config.OperatingOnTypes ?? new List<Type>();
                if (!optypes.Contains(typeof(Course))) { optypes.Add(typeof(Course)); }
                if (!optypes.Contains(typeof(CoreRequirementArea))) { optypes.Add(typeof(CoreRequirementArea)); }
                return config;
            }
        }
        #endregion ForCourse

        #region ForCourseForm
        /// <summary>
        /// Mirror of ForCoreRequirementAreaForm for the course screen. The course column is
        /// dropped, and removes, edits and new entries are routed to the course-side commands and
        /// links.
        /// </summary>
        public virtual LayoutConfiguration ForCourseForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORCOURSEFORM";
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                    {
                        var gridConfig = a as GridConfiguration;

                        gridConfig.ColumnSetup.RemoveBy("CourseTitle");
                        gridConfig.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                            {
                                x.PropertyName = "DeleteForCourse";
                                x.Title = "Remove";
                                return x;
                            });

                        // Double-clicking a row opens EditForCourseForm, which launches
                        // CoreRequirementAreaView in EDIT mode.
                        gridConfig.DoubleClickPropertyName = "EditForCourseForm";

                        // fix the edit title
                        gridConfig.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", 
                            new ContextMenuConfiguration { PropertyName = "EditForCourseForm", Title = "Edit Course" });

                        // Matches only PropertyName "Edit", so the inserted EditForCourseForm
                        // entry keeps its own title.
                        gridConfig.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                        {
                            x.Title = "Edit Relationship to Course";
                            return x;
                        });

                        return gridConfig;
                    });

                layout.TopToolbar.ChangePropertyName("New", "NewForCourse");
                // As on the area side, the default sort is only applied when none is set.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForCourseForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForCourse");
                layout.Label = LabelConfiguration.TextOnly("Belongs to Core Requirement Areas");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }
        #endregion ForCourseForm

        #region NewForCourse

        #region NewForCourseTemplate
        [TemplateField]
        public string NewForCourseTemplate
        {
            get
            {
                // The course's title comes from the __view context object through the {{#with
                // __view}} block.
                return @"<div class='tw-info-header'>Add Course <b>{{#with __view}}{{Title}}{{/with}}</b> to Core Requirement Area</div>";
            }
        }
        #endregion NewForCourseTemplate

        public virtual StateConfiguration NewForCourse
        {
            get
            {
                var config = RunAdjustment(New);
                config.Command = "NEWFORCOURSE";
                config.LayoutCommand = "NEWFORCOURSEFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return config;
            }
        }
        #endregion NewForCourse

        #region NewForCourseForm
        /// <summary>
        /// New-record form for linking a known course to an area; CourseID is removed, and the area
        /// picker is wrapped in a full-width fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForCourseForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                var parameterMap = new ParameterMap("Title", "CoreRequirementAreaTitle");
                layout.LayoutCommand = "NEWFORCOURSEFORM";
                layout.Items.RemoveBy("CourseID");
                layout.Label.Text = "Add Core Requirement Area to Course";

                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCourseTemplate"));

                layout.Items.ReplaceBy(x => x.PropertyName == "CoreRequirementAreaID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Core Requirement Area or create a new one..."),
                    Layout = FieldSetLayout.Block,
                    Items =
                        new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("CoreRequirementAreaID")
                                .WithSize(SizeConfiguration.Anchor95)
                        }
                });

                // As on the area side, Enter saves and opens a fresh form for the next link.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        #endregion NewForCourseForm
        #endregion

        #region ViewLinks

        #region EditForCoreRequirementAreaForm
        /// <summary>
        /// Opens CourseView in EDIT mode in a window. A selected row is required, and the link is
        /// enabled only when one exists.
        /// </summary>
        public virtual ViewLinkConfiguration EditForCoreRequirementAreaForm
        {
            get
            {
                var viewLink = new ViewLinkConfiguration();
                viewLink.ViewName = typeof(CourseView);
                viewLink.Command = "EDIT";
                viewLink.Label = LabelConfiguration.TextAndIcon("Edit Course", "tw-icon-edit");
                viewLink.Launch = LaunchConfiguration.Window;
                viewLink.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return viewLink;
            }
        }
        #endregion EditForCoreRequirementAreaForm

        #region NewCourseForCoreRequirementArea
        /// <summary>
        /// Opens CourseView in NEW mode in a window. No selection is required, and IgnoreParameters
        /// holds the single "*" entry.
        /// </summary>
        public virtual ViewLinkConfiguration NewCourseForCoreRequirementArea
        {
            get
            {
                var viewLink = new ViewLinkConfiguration();
                viewLink.ViewName = typeof(CourseView);
                viewLink.Command = "NEW";
                viewLink.Label = LabelConfiguration.TextAndIcon("Create New Course", "tw-icon-edit");
                viewLink.Launch = LaunchConfiguration.Window;
                viewLink.IgnoreParameters = new List<string> { "*" };
                return viewLink;
            }
        }
        #endregion NewCourseForCoreRequirementArea

        #region EditForCourseForm
        /// <summary>
        /// Opens CoreRequirementAreaView in EDIT mode in a window for the selected row.
        /// </summary>
        public virtual ViewLinkConfiguration EditForCourseForm
        {
            get
            {
                var viewLink = new ViewLinkConfiguration();
                viewLink.ViewName = typeof(CoreRequirementAreaView);
                viewLink.Command = "EDIT";
                viewLink.Label = LabelConfiguration.TextAndIcon("Edit Core Requirement Area", "tw-icon-edit");
                viewLink.Launch = LaunchConfiguration.Window;
                viewLink.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return viewLink;
            }
        }
        #endregion EditForCourseForm

        #region NewCoreRequirementAreaForCourse
        /// <summary>
        /// Opens CoreRequirementAreaView in NEW mode in a window, set up like
        /// NewCourseForCoreRequirementArea.
        /// </summary>
        public virtual ViewLinkConfiguration NewCoreRequirementAreaForCourse
        {
            get
            {
                var viewLink = new ViewLinkConfiguration();
                viewLink.ViewName = typeof(CoreRequirementAreaView);
                viewLink.Command = "NEW";
                viewLink.Label = LabelConfiguration.TextAndIcon("Create New Core Requirement Area", "tw-icon-edit");
                viewLink.Launch = LaunchConfiguration.Window;
                viewLink.IgnoreParameters = new List<string> { "*" };
                return viewLink;
            }
        }
        #endregion NewCoreRequirementAreaForCourse
        #endregion

        #endregion

        #region Grid

        #region Overrides
        /// <summary>
        /// Each key column has width 0, so the IDs travel with each row while only the two titles
        /// are visible at 120 each.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                FastColumnList cols = new FastColumnList();

                cols.Add("CoreRequirementAreaJoinCourseID", 0);
                cols.Add("CoreRequirementAreaTitle", 120);
                cols.Add("CoreRequirementAreaID", 0);
                cols.Add("CourseTitle", 120);
                cols.Add("CourseID", 0);
                
                return cols;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Core Requirement Area Join Courses";
            }
        }

        /// <summary>
        /// Sorts by area title, ascending; the For... forms fall back to AdjustGridSort when their
        /// layout has no initial sort.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy { PropertyName = "CoreRequirementAreaTitle", Direction = SortDirection.Ascending };
            }
        }



        #region NewFormTitle
        public override string NewFormTitle
        {
            get
            {
                return "Add  Course to Core Requirement Area ";
            }
        }

        /// <summary>
        /// The base field list: both required keys, area first. EditFormFields and the New... forms
        /// start from this list and then remove or wrap entries.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("CoreRequirementAreaID"),
                    FieldConfiguration.Auto("CourseID")
                };
            }
        }

        /// <summary>
        /// The join ID is sent with new-record data so the generated Guid goes along with the form.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new[] { "CoreRequirementAreaJoinCourseID" };
            }
        }

        #endregion NewFormTitle

        #region DeleteLabel
        /// <summary>
        /// Delete is labelled "Remove", since deleting a row removes this course–area link record.
        /// </summary>
        public override LabelConfiguration DeleteLabel
        {
            get
            {
                return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
            }
        }


        #endregion DeleteLabel

        #region Delete
        /// <summary>
        /// Every Delete copy made through RunAdjustment, including the two For... variants, starts
        /// from this and so shows the "Removing..." mask.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var delete = base.Delete;
                delete.Mask = "Removing...";
                return delete;
            }
        }

        #endregion Delete


        #endregion Overrides

        #endregion
    }
}
