/*
 * Defines the admin view for the records that pair a course, a person and an application role
 * type, each with an active flag, four permission flags and created/modified stamps. Attributes on
 * the properties supply field metadata such as labels, required flags, defaults for new records,
 * remote picklists and the title column paired with each foreign key. The grid, new, edit and
 * delete overrides in the lower regions set the base configuration. The States region derives
 * three parallel families from that base, one each for application role type, person and course,
 * and each family has a filtered grid state, its form layout, a new state and form, a delete
 * action and links to other views. Inside a family, the state's LayoutCommand equals the command
 * set on its layout, and toolbar items, context menus and buttons refer to other members only by
 * property-name strings, so renaming a member means updating every string that names it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The Guid type argument matches the type of the CourseJoinPersonID primary key declared
    /// below.
    /// </summary>
    public class CourseJoinPersonView : CrudViewBaseSimple<CourseJoinPerson, CourseJoinPerson.Full, CourseJoinPerson.App, tw_CourseJoinPerson, Guid>
    {
        #region Properties
        /// <summary>
        /// Gets a new Guid on new records and is hidden and disabled, so users never type or change
        /// the key.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuidPrimaryKey)]
        [IsRequired()]
        [NiceName("Course Join Person")]
        [Sortable()]
        [Hidden]
        [DataField()]
        [DoNotEncode()]
        [Disabled]
        public virtual Guid CourseJoinPersonID { get; set; }

        /// <summary>
        /// Required course link chosen from the course picklist in remote mode; the ForeignKey
        /// attribute names CourseTitle below as its display property.
        /// </summary>
        [IsRequired()]
        [NiceName("Course")]
        [ForeignKey(typeof(Course), "Title", "CourseTitle", "Course")]
        [Sortable()]
        [PicklistField(PicklistName = typeof(Course.CoursePickList), Mode = PicklistMode.Remote)]
        [DataField()]
        [DoNotEncode()]
        public virtual Guid CourseID { get; set; }

        /// <summary>
        /// Text shown for the linked course; the ID is not searchable, so searching by course goes
        /// through this title, and ForCourseForm drops this column from its grid.
        /// </summary>
        [NiceName("Course")]
        [Sortable()]
        [Searchable()]
        [DataField()]
        public string CourseTitle { get; set; }

        /// <summary>
        /// Required person link, built like CourseID, with PersonTitle as its display property.
        /// </summary>
        [IsRequired()]
        [NiceName("Person")]
        [ForeignKey(typeof(Person), "Title", "PersonTitle", "Person")]
        [Sortable()]
        [PicklistField(PicklistName = typeof(Person.PersonPickList), Mode = PicklistMode.Remote)]
        [DataField()]
        [DoNotEncode()]
        public virtual Guid PersonID { get; set; }

        /// <summary>
        /// Display and search text for the linked person; ForPersonForm removes this column from
        /// its grid.
        /// </summary>
        [NiceName("Person")]
        [Sortable()]
        [Searchable()]
        [DataField()]
        public string PersonTitle { get; set; }

        /// <summary>
        /// Required role-type link; NewForApplicationRoleTypeForm removes this field and
        /// ForApplicationRoleTypeForm drops its title column.
        /// </summary>
        [IsRequired()]
        [NiceName("Application Role Type")]
        [ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
        [Sortable()]
        [PicklistField(PicklistName = typeof(ApplicationRoleType.ApplicationRoleTypePickList), Mode = PicklistMode.Remote)]
        [DataField()]
        [DoNotEncode()]
        public virtual Guid ApplicationRoleTypeID { get; set; }

        /// <summary>
        /// Title for the role type; it is appended to the edit form's data fields when the list
        /// lacks it.
        /// </summary>
        [NiceName("Application Role Type")]
        [Sortable()]
        [Searchable()]
        [DataField()]
        public string ApplicationRoleTypeTitle { get; set; }

        /// <summary>
        /// Defaults to true on new records; BoolDisplay gives the markup for true, false and
        /// unknown, and the grid toolbar adds a picklist filter on this property.
        /// </summary>
        [IsRequired()]
        [NiceName("Active")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [NewValue(true)]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        public virtual bool Active { get; set; }

        /// <summary>
        /// First of four permission flags that share the same attributes: each is required,
        /// defaults to true on new records and is shown as Yes or No.
        /// </summary>
        [IsRequired()]
        [NiceName("View Reports")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [NewValue(true)]
        [BoolDisplay("Yes", "No", "unknown")]
        public virtual bool ViewReports { get; set; }

        [IsRequired()]
        [NiceName("Edit Reports")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [NewValue(true)]
        [BoolDisplay("Yes", "No", "unknown")]
        public virtual bool EditReports { get; set; }

        [IsRequired()]
        [NiceName("Can Email Students")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [NewValue(true)]
        [BoolDisplay("Yes", "No", "unknown")]
        public virtual bool CanEmailStudents { get; set; }

        [IsRequired()]
        [NiceName("Can Email Parents")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [NewValue(true)]
        [BoolDisplay("Yes", "No", "unknown")]
        public virtual bool CanEmailParents { get; set; }

        /// <summary>
        /// Set to the current date and time on new records and disabled in forms; it is not among
        /// the form fields and reaches the edit form only through EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.NewCurrentDateTime)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable and has no NewValue default, so a new record carries no value here unless
        /// something else sets it.
        /// </summary>
        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Set like Created when a record is first made, and also supplied to the edit form as an
        /// additional data field.
        /// </summary>
        [IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.NewCurrentDateTime)]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// Nullable like CreatedBy, disabled, and listed among the edit form's additional data
        /// fields.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public virtual Guid? ModifiedBy { get; set; }
        #endregion
        #region States
        /// <summary>
        /// Grid state for rows tied to one application role type: it starts from the adjusted Grid
        /// state and loads rows through GetByApplicationRoleTypeID on the App type, with
        /// ApplicationRoleTypeID as the match property.
        /// </summary>
        public virtual StateConfiguration ForApplicationRoleType
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORAPPLICATIONROLETYPE";
                // This must equal the LayoutCommand set in ForApplicationRoleTypeForm so the state
                // picks up that layout.
                state.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(CourseJoinPerson.App), "GetByApplicationRoleTypeID");
                state.OperatingOnTypeMatchPropertyName = "ApplicationRoleTypeID";
                var ops = state.OperatingOnTypes;
                if (ops == null) ops = new List<Type>();
                // The Contains checks mean repeated reads of this property never list Person or
                // Course twice.
                if (!ops.Contains(typeof(Person))) ops.Add(typeof(Person));
                if (!ops.Contains(typeof(Course))) ops.Add(typeof(Course));
                return state;
            }
        }

        public virtual LayoutConfiguration ForApplicationRoleTypeForm
        {
            get
            {
                // Form layout for the role-type grid, built from the adjusted GridForm; it removes
                // the role-type column and points the menus and toolbar at this family's members.
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
                // The predicate already tests for GridConfiguration, so the cast inside the lambda
                // does not yield null for the items it receives.
                layout.Items.ChangeBy((x) => x is GridConfiguration, (x) =>
                                      {
                                          var g = x as GridConfiguration;
                                          // Drops the role-type title column from this grid.
                                          g.ColumnSetup.RemoveBy("ApplicationRoleTypeTitle");
                                          // Points the grid's Delete menu entry at
                                          // DeleteForApplicationRoleType and relabels it Remove.
                                          g.ContextMenu.ChangeBy((menu) => menu.PropertyName == "Delete",
                                                                 (menu) =>
                                                                 {
                                                                     menu.PropertyName = "DeleteForApplicationRoleType";
                                                                     menu.Title = "Remove";
                                                                     return menu;
                                                                 });
                                          g.DoubleClickPropertyName = "EditForApplicationRoleTypeForm";
                                          // The new entry is named EditForApplicationRoleTypeForm,
                                          // so the ChangeBy that follows, which matches
                                          // PropertyName exactly "Edit", retitles only the
                                          // original Edit entry and leaves the inserted title as
                                          // it is.
                                          g.ContextMenu.InsertAfter((menu) => menu.PropertyName == "Edit",
                                                                    new ContextMenuConfiguration
                                                                    {
                                                                        PropertyName = "EditForApplicationRoleTypeForm",
                                                                        Title = "Edit Person"
                                                                    });
                                          g.ContextMenu.ChangeBy((menu) => menu.PropertyName == "Edit",
                                                                 (menu) =>
                                                                 {
                                                                     menu.Title = "Edit Relationship to Person";
                                                                     return menu;
                                                                 });
                                          return g;
                                      });
                // The toolbar's New item now runs NewForApplicationRoleType, which opens the form
                // that omits the role-type field.
                layout.TopToolbar.ChangePropertyName("New", "NewForApplicationRoleType");
                // The default sort is added only when the base layout has none, so a sort already
                // set on GridForm is kept.
                if (layout.InitialSort == null)
                    AdjustGridSort(layout);
                // Places the EditForApplicationRoleTypeForm action just ahead of the item named
                // Edit.
                layout.TopToolbar.InsertBefore((x) => x.PropertyName == "Edit",
                                               ToolbarItemConfiguration.Action("EditForApplicationRoleTypeForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForApplicationRoleType");
                layout.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Course Join People");
                // BottomToolbar can be null, so the Tree item is removed only when a bottom
                // toolbar exists.
                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");
                // Computed last, after all item changes, so focus goes to the first focusable
                // field of the final list.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        [TemplateField()]
        public string NewForApplicationRoleTypeTemplate
        {
            get
            {
                // Mustache-style template whose {{#with __view}} block prints the Title of the
                // __view object in bold.
                return "<div class='tw-info-header'>Add Person to Course <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForApplicationRoleType
        {
            get
            {
                // New state for this family, built from the adjusted New state; its LayoutCommand
                // names NewForApplicationRoleTypeForm.
                var state = RunAdjustment(this.New);
                state.Command = "NEWFORAPPLICATIONROLETYPE";
                state.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
                // A null text with the tw-icon-addnew class gives an icon-only label.
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        public virtual LayoutConfiguration NewForApplicationRoleTypeForm
        {
            get
            {
                // New form for this family, built from the adjusted NewForm; it removes the
                // role-type field and adds the header template.
                var layout = RunAdjustment(this.NewForm);
                var map = new ParameterMap("CourseJoinPersonTitle", "CourseJoinPersonTitle");
                layout.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
                // Takes out the role-type field, so this form has no role-type input.
                layout.Items.RemoveBy("ApplicationRoleTypeID"); 
                layout.Label.Text = "Add Person to Course";
                // Position 0 places the header template above all other items.
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForApplicationRoleTypeTemplate"));
                // Wraps the item named CourseJoinPersonID in an anchored fieldset sized Anchor95;
                // this applies only when an item with that exact name exists.
                layout.Items.ReplaceBy((x) => x.PropertyName == "CourseJoinPersonID", 
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Find an existing Course Join Person or create a new one..."),
                                            Layout = FieldSetLayout.Anchor,
                                            Items = new List<LayoutFieldConfiguration>
                                                        {
                                                            FieldConfiguration.Auto("CourseJoinPersonID").WithSize(SizeConfiguration.Anchor95)
                                                        }
                                        });
                // Renames the SaveNewAndContinue item to SaveNewAndNew; the next line makes Enter
                // trigger that same item.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");

                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForApplicationRoleType
        {
            get
            {
                // Built on this.Delete, so the Removing... mask set in the Delete override carries
                // over, and only the command and label text change.
                var action = RunAdjustment(this.Delete);
                action.Command = "DELETEFORAPPLICATIONROLETYPE";
                action.Label.Text = "Remove";
                return action;
            }
        }

        public virtual ViewLinkConfiguration EditForApplicationRoleTypeForm
        {
            get
            {
                // Opens CourseView in EDIT mode in a window; the selection setting is
                // RequiredAndEnableOn.
                var link = new ViewLinkConfiguration();
                link.ViewName = typeof(CourseView);
                link.Command = "EDIT";
                link.Label = LabelConfiguration.TextAndIcon("Edit Course","tw-icon-edit");
                link.Launch = LaunchConfiguration.Window;
                link.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return link;
            }
        }

        public virtual ViewLinkConfiguration NewCourseForApplicationRoleType
        {
            get
            {
                // Opens ApplicationRoleTypeView in NEW mode in a window; the wildcard in
                // IgnoreParameters lists every parameter.
                var link = new ViewLinkConfiguration();
                link.ViewName = typeof(ApplicationRoleTypeView);
                link.Command = "NEW";
                link.Label = LabelConfiguration.TextAndIcon("Create New Course", "tw-icon-edit");
                link.Launch = LaunchConfiguration.Window;
                link.IgnoreParameters = new List<string>() { "*" };
                return link;
            }
        }

        /// <summary>
        /// Person family grid state: same build as ForApplicationRoleType, but it loads through
        /// GetByPersonID and matches on PersonID.
        /// </summary>
        public virtual StateConfiguration ForPerson
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORPERSON";
                // Has to equal the LayoutCommand in ForPersonForm.
                state.LayoutCommand = "FORPERSONFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(CourseJoinPerson.App), "GetByPersonID");
                state.OperatingOnTypeMatchPropertyName = "PersonID";
                var ops = state.OperatingOnTypes;
                if (ops == null) ops = new List<Type>();
                if (!ops.Contains(typeof(Person))) ops.Add(typeof(Person));
                if (!ops.Contains(typeof(Course))) ops.Add(typeof(Course));
                return state;
            }
        }

        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                // Person-family grid layout; it follows the role-type layout step by step, but
                // removes PersonTitle and uses the ForPerson member names.
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORPERSONFORM";
                layout.Items.ChangeBy((x) => x is GridConfiguration, (x) =>
                                      {
                                          var g = x as GridConfiguration;
                                          g.ColumnSetup.RemoveBy("PersonTitle");
                                          // The Delete menu entry is sent to DeleteForPerson and
                                          // retitled Remove.
                                          g.ContextMenu.ChangeBy((menu) => menu.PropertyName == "Delete",
                                                                 (menu) =>
                                                                 {
                                                                     menu.PropertyName = "DeleteForPerson";
                                                                     menu.Title = "Remove";
                                                                     return menu;
                                                                 });
                                          g.DoubleClickPropertyName = "EditForPersonForm";
                                          // Inserts the EditForPersonForm entry after Edit; the
                                          // ChangeBy below matches only PropertyName "Edit", so
                                          // this entry keeps its own title.
                                          g.ContextMenu.InsertAfter((menu) => menu.PropertyName == "Edit",
                                                                    new ContextMenuConfiguration
                                                                    {
                                                                        PropertyName = "EditForPersonForm",
                                                                        Title = "Edit Person"
                                                                    });
                                          g.ContextMenu.ChangeBy((menu) => menu.PropertyName == "Edit",
                                                                 (menu) =>
                                                                 {
                                                                     menu.Title = "Edit Relationship to Person";
                                                                     return menu;
                                                                 });
                                          return g;
                                      });
                layout.TopToolbar.ChangePropertyName("New", "NewForPerson");
                // GridInitialSort is applied only when the layout has no sort of its own.
                if (layout.InitialSort == null)
                    AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore((x) => x.PropertyName == "Edit",
                                               ToolbarItemConfiguration.Action("EditForPersonForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");
                // With a bottom toolbar present its Tree item is removed; a null toolbar is
                // skipped.
                layout.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Belongs to Courses");
                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        [TemplateField()]
        public string NewForPersonTemplate
        {
            get
            {
                // Same template style as the role-type header: the __view object's Title appears
                // in bold between the two text parts.
                return "<div class='tw-info-header'>Add Person <b>{{#with __view}}{{Title}}{{/with}}</b> to Course</div>";
            }
        }

        public virtual StateConfiguration NewForPerson
        {
            get
            {
                // Person-family New state; icon-only label, with LayoutCommand pointing at
                // NewForPersonForm.
                var state = RunAdjustment(this.New);
                state.Command = "NEWFORPERSON";
                state.LayoutCommand = "NEWFORPERSONFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                // New form for the person family: the person field is removed and the course field
                // is wrapped in a fieldset.
                var layout = RunAdjustment(this.NewForm);
                var map = new ParameterMap("Title", "CourseTitle");
                layout.LayoutCommand = "NEWFORPERSONFORM";
                // No person field here, so this form never asks for a person.
                layout.Items.RemoveBy("PersonID"); 
                layout.Label.Text = "Add Course to Person";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));
                // Replaces the item named CourseID with an anchored fieldset holding CourseID
                // alone at Anchor95 width.
                layout.Items.ReplaceBy((x) => x.PropertyName == "CourseID", 
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Find an existing Course or create a new one..."),
                                            Layout = FieldSetLayout.Anchor,
                                            Items = new List<LayoutFieldConfiguration>
                                                        {
                                                            FieldConfiguration.Auto("CourseID").WithSize(SizeConfiguration.Anchor95)
                                                        }
                                        });
                // The renamed SaveNewAndNew item is also made the Enter action on the next line.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");

                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                // Inherits the Removing... mask through this.Delete; it changes only the command
                // to DELETEFORPERSON and the label text.
                var action = RunAdjustment(this.Delete);
                action.Command = "DELETEFORPERSON";
                action.Label.Text = "Remove";
                return action;
            }
        }

        public virtual ViewLinkConfiguration EditForPersonForm
        {
            get
            {
                // Opens CourseView in EDIT mode in a window, and the selection setting is
                // RequiredAndEnableOn; the edit form's button row also points at this member.
                var link = new ViewLinkConfiguration();
                link.ViewName = typeof(CourseView);
                link.Command = "EDIT";
                link.Label = LabelConfiguration.TextAndIcon("Edit Course","tw-icon-edit");
                link.Launch = LaunchConfiguration.Window;
                link.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return link;
            }
        }

        public virtual ViewLinkConfiguration NewCourseForPerson
        {
            get
            {
                // Opens PersonView in NEW mode in a window, with the wildcard listed in
                // IgnoreParameters.
                var link = new ViewLinkConfiguration();
                link.ViewName = typeof(PersonView);
                link.Command = "NEW";
                link.Label = LabelConfiguration.TextAndIcon("Create New Course", "tw-icon-edit");
                link.Launch = LaunchConfiguration.Window;
                link.IgnoreParameters = new List<string>() { "*" };
                return link;
            }
        }

        /// <summary>
        /// Course family grid state, loading through GetByCourseID and matching on CourseID, with
        /// Person and Course added to OperatingOnTypes only when absent.
        /// </summary>
        public virtual StateConfiguration ForCourse
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORCOURSE";
                // Must match the LayoutCommand that ForCourseForm sets.
                state.LayoutCommand = "FORCOURSEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(CourseJoinPerson.App), "GetByCourseID");
                state.OperatingOnTypeMatchPropertyName = "CourseID";
                var ops = state.OperatingOnTypes;
                if (ops == null) ops = new List<Type>();
                if (!ops.Contains(typeof(Person))) ops.Add(typeof(Person));
                if (!ops.Contains(typeof(Course))) ops.Add(typeof(Course));
                return state;
            }
        }

        public virtual LayoutConfiguration ForCourseForm
        {
            get
            {
                // Course-family grid layout; it removes CourseTitle and sends Delete, Edit and
                // double-click to the ForCourse members.
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORCOURSEFORM";
                layout.Items.ChangeBy((x) => x is GridConfiguration, (x) =>
                                      {
                                          var g = x as GridConfiguration;
                                          // The course title column is dropped here, while the
                                          // person and role-type columns stay.
                                          g.ColumnSetup.RemoveBy("CourseTitle");
                                          g.ContextMenu.ChangeBy((menu) => menu.PropertyName == "Delete",
                                                                 (menu) =>
                                                                 {
                                                                     menu.PropertyName = "DeleteForCourse";
                                                                     menu.Title = "Remove";
                                                                     return menu;
                                                                 });
                                          g.DoubleClickPropertyName = "EditForCourseForm";
                                          // The inserted EditForCourseForm entry keeps the title
                                          // given here, because the next ChangeBy matches only an
                                          // entry named exactly Edit.
                                          g.ContextMenu.InsertAfter((menu) => menu.PropertyName == "Edit",
                                                                    new ContextMenuConfiguration
                                                                    {
                                                                        PropertyName = "EditForCourseForm",
                                                                        Title = "Edit Person"
                                                                    });
                                          g.ContextMenu.ChangeBy((menu) => menu.PropertyName == "Edit",
                                                                 (menu) =>
                                                                 {
                                                                     menu.Title = "Edit Relationship to Person";
                                                                     return menu;
                                                                 });
                                          return g;
                                      });
                // New in this layout opens NewForCourse, whose form omits the course field.
                layout.TopToolbar.ChangePropertyName("New", "NewForCourse");
                if (layout.InitialSort == null)
                    AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore((x) => x.PropertyName == "Edit",
                                               ToolbarItemConfiguration.Action("EditForCourseForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForCourse");
                // The label replaces whatever the base GridForm layout set.
                layout.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Using this Course");
                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        [TemplateField()]
        public string NewForCourseTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Person to Course <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForCourse
        {
            get
            {
                // Course-family New state, using the same icon-only label as the other two
                // families.
                var state = RunAdjustment(this.New);
                state.Command = "NEWFORCOURSE";
                state.LayoutCommand = "NEWFORCOURSEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        public virtual LayoutConfiguration NewForCourseForm
        {
            get
            {
                // New form for the course family: the course field is removed and the person
                // picklist is wrapped in a fieldset.
                var layout = RunAdjustment(this.NewForm);
                var map = new ParameterMap("Title", "PersonTitle");
                layout.LayoutCommand = "NEWFORCOURSEFORM";
                // With CourseID removed, this form has no course input.
                layout.Items.RemoveBy("CourseID"); 
                layout.Label.Text = "Add Person to Course";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCourseTemplate"));
                // Only an item named exactly PersonID is replaced.
                layout.Items.ReplaceBy((x) => x.PropertyName == "PersonID", 
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Find an existing Person or create a new one..."),
                                            Layout = FieldSetLayout.Anchor,
                                            Items = new List<LayoutFieldConfiguration>
                                                        {
                                                            FieldConfiguration.Auto("PersonID").WithSize(SizeConfiguration.Anchor95)
                                                        }
                                        });
                // The Enter action set on the next line refers to the item renamed here, so the
                // two names must stay in step.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");

                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForCourse
        {
            get
            {
                // Built on this.Delete and sent as DELETEFORCOURSE with the label text Remove.
                var action = RunAdjustment(this.Delete);
                action.Command = "DELETEFORCOURSE";
                action.Label.Text = "Remove";
                return action;
            }
        }

        public virtual ViewLinkConfiguration EditForCourseForm
        {
            get
            {
                // Unlike the other two families' edit links, this one opens PersonView in EDIT
                // mode; the edit form's button row also points at this member.
                var link = new ViewLinkConfiguration();
                link.ViewName = typeof(PersonView);
                link.Command = "EDIT";
                link.Label = LabelConfiguration.TextAndIcon("Edit Person","tw-icon-edit");
                link.Launch = LaunchConfiguration.Window;
                link.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return link;
            }
        }

        public virtual ViewLinkConfiguration NewPersonForCourse
        {
            get
            {
                // Opens CourseView in NEW mode in a window; the wildcard is listed in
                // IgnoreParameters.
                var link = new ViewLinkConfiguration();
                link.ViewName = typeof(CourseView);
                link.Command = "NEW";
                link.Label = LabelConfiguration.TextAndIcon("Create New Person", "tw-icon-edit");
                link.Launch = LaunchConfiguration.Window;
                link.IgnoreParameters = new List<string>() { "*" };
                return link;
            }
        }
        #endregion
        #region Grid
        /// <summary>
        /// Twelve columns; each ID column sits right after its title column with width 0, the
        /// titles are 120 wide, and the flag columns take the widths listed.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList
                        {
                            { "CourseJoinPersonID", 0 },
                            { "CourseTitle", 120 },
                            { "CourseID", 0 },
                            { "PersonTitle", 120 },
                            { "PersonID", 0 },
                            { "ApplicationRoleTypeTitle", 120 },
                            { "ApplicationRoleTypeID", 0 },
                            { "Active", 54 },
                            { "ViewReports", 99 },
                            { "EditReports", 99 },
                            { "CanEmailStudents", 144 },
                            { "CanEmailParents", 135 },
                        };
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Course Join People";
            }
        }

        /// <summary>
        /// Used by AdjustGridSort in the For* layouts, which run only when their layout has no
        /// InitialSort.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy { PropertyName = "CourseTitle", Direction = SortDirection.Ascending };
            }
        }

        /// <summary>
        /// Keeps the base toolbar and inserts an ActiveColumnFilter picklist on the Active
        /// property, labelled By Active Status, right after the first item whose Type is New.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var tbar = base.GridTopToolbar();
            tbar.InsertAfter((t) => t.Type == ToolbarItemType.New,
                             ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Text, "By Active Status", 120, false, true, false, true, "true"));
            return tbar;
        }
        #endregion
        #region Forms - Edit
        public override string EditFormTitle
        {
            get
            {
                return "Edit  Person to Course ";
            }
        }

        /// <summary>
        /// Template for the edit form header; its placeholders read PersonTitle and CourseTitle,
        /// and both names are added to EditFormAdditionalDataFields.
        /// </summary>
        [TemplateField()]
        public string HeaderForEdit
        {
            get
            {
                return "<div style='padding: 10px;'>Person :&nbsp;&nbsp;<b>{{PersonTitle}}</b><br/><br/>Course:&nbsp;&nbsp;<b>{{CourseTitle}}</b></div>";
            }
        }

        /// <summary>
        /// The edit form starts from the new-form fields, adds a header and a button row, removes
        /// the two link fields and appends a fieldset for the key.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems is used when it is non-null; otherwise NewFormFields goes
                // through AdjustNewFormItems.
                var list = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // Both inserts go to position 0, so the header added next ends up first and this
                // button row second; the buttons run EditForPersonForm, which opens CourseView,
                // and EditForCourseForm, which opens PersonView.
                list.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70),
                                                                          new List<LayoutFieldConfiguration>
                                                                          {
                                                                              FieldConfiguration.Button("EditForPersonForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                                                                              FieldConfiguration.Button("EditForCourseForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                                                                          }));
                list.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
                // With PersonID and CourseID removed, the edit form has no input to change the
                // pairing; the header shows their titles as text.
                list.RemoveBy("PersonID");
                list.RemoveBy("CourseID");
                // Appended last, after every other field, as the fieldset GetModifiableFieldset
                // builds for the key property.
                list.Add(GetModifiableFieldset("CourseJoinPersonID"));
                return list;                
            }
        }

        /// <summary>
        /// Starts from NewFormAdditionalDataFields and adds each audit and title name only if it is
        /// missing; with the current new-form list of only CourseJoinPersonID, the result has eight
        /// names.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var dataFields = this.NewFormAdditionalDataFields;
                var list = dataFields.ToList<string>();
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if (!list.Contains("CourseTitle")) list.Add("CourseTitle");
                if (!list.Contains("PersonTitle")) list.Add("PersonTitle");
                if (!list.Contains("ApplicationRoleTypeTitle")) list.Add("ApplicationRoleTypeTitle");                
                dataFields = list.ToArray();
                return dataFields;
            }
        }
        #endregion
        #region Forms - New
        public override string NewFormTitle
        {
            get
            {
                return "Add  Person to Course ";
            }
        }

        /// <summary>
        /// Eight fields in display order; CourseJoinPersonID is not among them and travels as the
        /// single additional data field.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("CourseID"),
                    FieldConfiguration.Auto("PersonID"),
                    FieldConfiguration.Auto("ApplicationRoleTypeID"),
                    FieldConfiguration.Auto("Active"),
                    FieldConfiguration.Auto("ViewReports"),
                    FieldConfiguration.Auto("EditReports"),
                    FieldConfiguration.Auto("CanEmailStudents"),
                    FieldConfiguration.Auto("CanEmailParents"),
                };
            }
        }

        /// <summary>
        /// The edit form's data-field list is built from this array, so anything added here also
        /// reaches the edit form.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { "CourseJoinPersonID" };
            }
        }
        #endregion
        #region Forms - Delete
        /// <summary>
        /// Delete label with text Remove and the tw-icon-remove class.
        /// </summary>
        public override LabelConfiguration DeleteLabel
        {
            get
            {
                return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
            }
        }

        /// <summary>
        /// Takes the base Delete action and sets its mask text; the three DeleteFor* actions start
        /// from this property, so they show the same mask.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var action = base.Delete;
                action.Mask = "Removing...";
                return action;
            }
        }
        #endregion
    }
}
