/*
 * Configures the admin screens for the join records that link a course template, a teacher and an
 * application role type, with a default flag and audit stamps. The base class builds the standard
 * grid, new, edit and delete states, and this class adjusts them through its overrides. Three
 * parallel route groups (for teacher, for application role type, for course template) each add a
 * filtered grid state, its form, a new state and form, and a delete action. Each state's
 * LayoutCommand string must equal the LayoutCommand set on its form, and toolbar or menu entries
 * refer to sibling members by property name, so renaming a member means updating those strings
 * too.
 */
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// The four generic arguments tie the view to the entity, its full and App forms, the table
	/// type and a Guid key; the App type supplies the methods invoked by the new and filtered-grid
	/// states.
	/// </summary>
	public class CourseTemplateJoinTeacherView : CrudViewBaseSimple<CourseTemplateJoinTeacher, CourseTemplateJoinTeacher.Full, CourseTemplateJoinTeacher.App, tw_CourseTemplateJoinTeacher, Guid>
	{
		/// <summary>
		/// Widens only the CourseTemplateTitle column to 300 in the list it is given; the other
		/// widths set in GridColumns stay as they are.
		/// </summary>
		public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
		{
			return Columns.ChangeWidth(nameof(CourseTemplateTitle), 300);
		}
		
		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
		{
			// Relabels the grid's Edit toolbar button with text and a wrench icon; ChangeBy finds
			// the item by its "Edit" property name, so a toolbar without that entry is left as it
			// was.
			layout.TopToolbar.ChangeBy("Edit", x => x.WithLabel(LabelConfiguration.TextAndIcon("Edit Bridge","tw-icon-wrench")));
			return layout;
		}
		#region New and Delete stuff
		/// <summary>
		/// New records are created through App.NewWithAppRole instead of the default constructor
		/// path, so any initial values it sets come from that method.
		/// </summary>
		public override MethodConfiguration NewMethodConfiguration => MethodConfiguration.MethodInvoke(typeof(CourseTemplateJoinTeacher.App), nameof(CourseTemplateJoinTeacher.App.NewWithAppRole));
		#endregion
		#region  Special Form Adjustments
		/// <summary>
		/// Swaps the form's first item for an inline header that reads PersonTitle from the
		/// surrounding view context; the form must already hold at least one item, or RemoveAt(0)
		/// fails.
		/// </summary>
		public LayoutConfiguration ChangeNewForTeacherForm(LayoutConfiguration form) {
			form.Items.RemoveAt(0);
			form.Items.InsertAt(0, FieldConfiguration.TemplateField("<div class='tw-info-header'>Add Teacher <b>{{#with __view}}{{PersonTitle}}{{/with}}</b> to Course Template</div>"));
			return form;
		}
		#endregion
		#region Generated Code
 		#region Properties
		/// <summary>
		/// Key of the join row: a new Guid is assigned on creation, and the field is required,
		/// hidden and disabled so users never type it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.GuidNewValue)]
		[IsRequired]
		[NiceName("Course Template Join Teacher")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid CourseTemplateJoinTeacherID { get; set; }
		/// <summary>
		/// The course template is picked by autocomplete; the ForeignKey attribute names
		/// CourseTemplateTitle as the property that carries the template's Title for display.
		/// </summary>
		[PicklistField(PicklistName=typeof(CourseTemplate.CourseTemplatePickList), Mode=PicklistMode.Autocomplete)]
		[ForeignKey(typeof(CourseTemplate), "Title", "CourseTemplateTitle", "Course Template")]
		[IsRequired]
		[NiceName("Course Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid CourseTemplateID { get; set; }
		/// <summary>
		/// Display text for CourseTemplateID, searchable so grid searches can match on the template
		/// name.
		/// </summary>
		[DataField ]
		[Sortable]
		[Searchable]
		[NiceName("Course Template")]
		public string CourseTemplateTitle { get; set; }
		/// <summary>
		/// The teacher is picked from the active-teacher list; the ForeignKey passes null for the
		/// source column but still maps the display text to TeacherTitle.
		/// </summary>
		[PicklistField(PicklistName=typeof(ActiveTeacherPickList), Mode=PicklistMode.Autocomplete)]
		[ForeignKey(typeof(Teacher), null, "TeacherTitle", "Teacher")]
		[IsRequired]
		[NiceName("Teacher")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid TeacherID { get; set; }
		[DataField ]
		[Sortable]
		[Searchable]
		[NiceName("Teacher")]
		public string TeacherTitle { get; set; }
		/// <summary>
		/// The role type choice is limited to the teacher role-type picklist, with its Title shown
		/// through ApplicationRoleTypeTitle.
		/// </summary>
		[PicklistField(PicklistName=typeof(TeacherApplicationRoleTypePicklist), Mode=PicklistMode.Autocomplete)]
		[ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
		[IsRequired]
		[NiceName("Application Role Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid ApplicationRoleTypeID { get; set; }
		[DataField ]
		[Sortable]
		[Searchable]
		[NiceName("Application Role Type")]
		public string ApplicationRoleTypeTitle { get; set; }
		/// <summary>
		/// New rows start with Default set to false, and the grid shows the value as Yes, No or
		/// unknown.
		/// </summary>
		[NewValue(false)]
		[NiceName("Default")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		public virtual bool Default { get; set; }
		/// <summary>
		/// Created and Modified are required, disabled in forms and filled with the current date
		/// and time when a new record is made.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		[NewValue(NewValue.SpecialValue.DateTimeNewValue)]
		public virtual DateTime Created { get; set; }
		/// <summary>
		/// The CreatedBy and ModifiedBy Guids are nullable and disabled; they reach the edit form
		/// only through EditFormAdditionalDataFields.
		/// </summary>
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
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		[NewValue(NewValue.SpecialValue.DateTimeNewValue)]
		public virtual DateTime Modified { get; set; }
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		#region States
		/// <summary>
		/// Grid state for the joins of one teacher: rows come from App.GetByTeacherID, matched on
		/// TeacherID, and the state points at the ForTeacherForm layout.
		/// </summary>
		public virtual StateConfiguration ForTeacher
		{ 
			get { 
				// Starts from the base Grid state so every other grid setting carries over before
				// this route's command, layout and method are set.
				StateConfiguration state = RunAdjustment(Grid);
				state.Command = "FORTEACHER";
				// Must equal the LayoutCommand set in ForTeacherForm so this state opens that
				// form.
				state.LayoutCommand = "FORTEACHERFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(CourseTemplateJoinTeacher.App), nameof(CourseTemplateJoinTeacher.App.GetByTeacherID)); 
				state.OperatingOnTypeMatchPropertyName = "TeacherID";
				// The Contains checks keep Teacher and CourseTemplate from being listed twice when
				// the list already holds them.
				List<Type> operatingOnTypes = state.OperatingOnTypes ?? new List<Type>();
				if (!operatingOnTypes.Contains(typeof(Teacher))) operatingOnTypes.Add(typeof(Teacher));
				if (!operatingOnTypes.Contains(typeof(CourseTemplate))) operatingOnTypes.Add(typeof(CourseTemplate));
				
				return state;
			}
		}
		/// <summary>
		/// Form for the teacher-filtered grid, built from the base GridForm and re-pointed so its
		/// actions use the teacher-specific members below.
		/// </summary>
		public virtual LayoutConfiguration ForTeacherForm
		{ 
			get { 
				LayoutConfiguration form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORTEACHERFORM";
				// Only items that are GridConfiguration are changed; other layout items pass
				// through as they were.
				form.Items.ChangeBy(
					a => a is GridConfiguration,
					a => {
						GridConfiguration grid = (a as GridConfiguration);
						// The rows are loaded through GetByTeacherID, so the teacher column is
						// dropped from this grid.
						grid.ColumnSetup.RemoveBy("TeacherTitle");
						// Routes the context menu's delete to DeleteForTeacher, retitled Remove;
						// the entry is found by its "Delete" property name before renaming.
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForTeacher"; x.Title = "Remove"; return x; });
                        grid.DoubleClickPropertyName = "EditForTeacherForm";
                        // The new entry goes right after Edit, and the next line still finds Edit
                        // by name because only its title changes.
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForTeacherForm", Title = "Edit Teacher" });
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Teacher"; return x; });
                        return grid;
					}
				);
				// The toolbar's New button now invokes NewForTeacher, so new rows open the
				// teacher-specific new form.
				form.TopToolbar.ChangePropertyName("New", "NewForTeacher");
				// A sort is applied only when the form has none, so an existing InitialSort wins.
				if (form.InitialSort == null) AdjustGridSort(form);
                form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForTeacherForm"));
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForTeacher");
                form.Label = LabelConfiguration.TextOnly("Belongs to Course Templates");
                // The bottom toolbar may be null; the Tree entry is removed only when a toolbar
                // exists.
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
                // Focus goes to the first focusable field found in the form's items after all the
                // changes above.
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
			}
		}
		/// <summary>
		/// Header template that NewForTeacherForm inserts by this property's name.
		/// </summary>
		[TemplateField]
		public string NewForTeacherTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Teacher <b>{{#with __view}}{{null}}{{/with}}</b> to Course Template</div>";
			}
		}
		/// <summary>
		/// New state for the teacher route, built on the base New state with an add-new icon and no
		/// label text.
		/// </summary>
		public virtual StateConfiguration NewForTeacher
		{ 
			get { 
				StateConfiguration state = RunAdjustment(New);
               state.Command = "NEWFORTEACHER";
               state.LayoutCommand = "NEWFORTEACHERFORM";
               state.Label = LabelConfiguration.TextAndIcon(null ,"tw-icon-addnew");
				return state;
			}
		}
		/// <summary>
		/// New form opened from the teacher grid; the teacher comes from the route, so only the
		/// template, role type and default are entered.
		/// </summary>
		public virtual LayoutConfiguration NewForTeacherForm
		{ 
			get { 
				LayoutConfiguration form = RunAdjustment(NewForm);
				ParameterMap parameters = new ParameterMap("Title", nameof(CourseTemplateTitle));
                form.LayoutCommand = "NEWFORTEACHERFORM";
				// TeacherID is removed before the template field is wrapped, so the form no longer
				// asks for the teacher.
				form.Items.RemoveBy(nameof(TeacherID));
				form.Label.Text = "Add Course Template to Teacher";
				// The header is referenced by the name of the TemplateField property that holds
				// its markup.
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTeacherTemplate"));
				// The CourseTemplateID field is replaced by an anchored fieldset holding the same
				// field at 95 percent width with a search hint label.
				form.Items.ReplaceBy(x => x.PropertyName == nameof(CourseTemplateID), new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Find an existing Course Template or create a new one..."),
					Layout = FieldSetLayout.Anchor,
					Items = new List<LayoutFieldConfiguration>()
					{
						FieldConfiguration.Auto(nameof(CourseTemplateID)).WithSize(SizeConfiguration.Anchor95)
					}
				});
                // Save-and-continue becomes save-and-new, and Enter triggers it, so several
                // templates can be added in a row.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		/// <summary>
		/// Delete action used from the teacher grid; it starts from this class's Delete, so the
		/// Removing... mask set there carries over.
		/// </summary>
		public virtual ActionConfiguration DeleteForTeacher
		{ 
			get { 
				ActionConfiguration action = RunAdjustment(Delete);
				action.Command = "DELETEFORTEACHER";
				action.Label.Text = "Remove";
				return action;
			}
		}
		#endregion States

		#region Form Links
		/// <summary>
		/// Link that opens CourseTemplateView in EDIT mode in a window and needs a selected row;
		/// the teacher grid uses it for double-click, toolbar and context menu.
		/// </summary>
		public virtual ViewLinkConfiguration EditForTeacherForm
		{ 
			get { return new ViewLinkConfiguration() { ViewName = typeof(CourseTemplateView), Command = "EDIT", Label = LabelConfiguration.TextAndIcon("Edit Course Template", "tw-icon-edit"), Launch = LaunchConfiguration.Window, Selection = SelectionConfiguration.RequiredAndEnableOn() }; }
		}
		/// <summary>
		/// Link that opens TeacherView in NEW mode in a window, ignoring every parameter ("*") so
		/// nothing from the current row is passed.
		/// </summary>
		public virtual ViewLinkConfiguration NewCourseTemplateForTeacher
		{ 
			get { return new ViewLinkConfiguration() { ViewName = typeof(TeacherView), Command = "NEW", Label = LabelConfiguration.TextAndIcon("Create New Course Template", "tw-icon-edit"), Launch = LaunchConfiguration.Window, IgnoreParameters = new List<string>() {"*"}}; }
		}

		#endregion Form Links
		#region  Special Form Adjustments
		#endregion
 		#region Routes
		/// <summary>
		/// Grid state for the joins with one application role type, loaded through
		/// App.GetByApplicationRoleTypeID and matched on ApplicationRoleTypeID.
		/// </summary>
		public virtual StateConfiguration ForApplicationRoleType
		{ 
			get { 
				StateConfiguration state = RunAdjustment(Grid);
				state.Command = "FORAPPLICATIONROLETYPE";
				state.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(CourseTemplateJoinTeacher.App), nameof(CourseTemplateJoinTeacher.App.GetByApplicationRoleTypeID)); 
				state.OperatingOnTypeMatchPropertyName = "ApplicationRoleTypeID";
				List<Type> operatingOnTypes = state.OperatingOnTypes ?? new List<Type>();
				if (!operatingOnTypes.Contains(typeof(Teacher))) operatingOnTypes.Add(typeof(Teacher));
				if (!operatingOnTypes.Contains(typeof(CourseTemplate))) operatingOnTypes.Add(typeof(CourseTemplate));
				
				return state;
			}
		}
		/// <summary>
		/// Role-type grid form: same steps as ForTeacherForm, but the role type column is hidden
		/// and actions point at the role-type members.
		/// </summary>
		public virtual LayoutConfiguration ForApplicationRoleTypeForm
		{ 
			get { 
				LayoutConfiguration form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
				form.Items.ChangeBy(
					a => a is GridConfiguration,
					a => {
						GridConfiguration grid = (a as GridConfiguration);
						// The grid rows share one role type through the route, so its title column
						// is removed.
						grid.ColumnSetup.RemoveBy("ApplicationRoleTypeTitle");
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForApplicationRoleType"; x.Title = "Remove"; return x; });
                        grid.DoubleClickPropertyName = "EditForApplicationRoleTypeForm";
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForApplicationRoleTypeForm", Title = "Edit Teacher" });
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Teacher"; return x; });
                        return grid;
					}
				);
				form.TopToolbar.ChangePropertyName("New", "NewForApplicationRoleType");
				if (form.InitialSort == null) AdjustGridSort(form);
                form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForApplicationRoleTypeForm"));
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForApplicationRoleType");
                form.Label = LabelConfiguration.TextOnly("Course Template Join Teachers");
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
			}
		}
		/// <summary>
		/// Header template that NewForApplicationRoleTypeForm inserts by this property's name; it
		/// reads Title from the view context.
		/// </summary>
		[TemplateField]
		public string NewForApplicationRoleTypeTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Teacher to Course Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}
		/// <summary>
		/// New state for the role-type route, paired with NewForApplicationRoleTypeForm through its
		/// LayoutCommand.
		/// </summary>
		public virtual StateConfiguration NewForApplicationRoleType
		{ 
			get { 
				StateConfiguration state = RunAdjustment(New);
               state.Command = "NEWFORAPPLICATIONROLETYPE";
               state.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
               state.Label = LabelConfiguration.TextAndIcon(null ,"tw-icon-addnew");
				return state;
			}
		}
		/// <summary>
		/// New form opened from the role-type grid; the role type comes from the route and is not
		/// entered.
		/// </summary>
		public virtual LayoutConfiguration NewForApplicationRoleTypeForm
		{ 
			get { 
				LayoutConfiguration form = RunAdjustment(NewForm);
				ParameterMap parameters = new ParameterMap("CourseTemplateJoinTeacherTitle", "CourseTemplateJoinTeacherTitle");
                form.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
				// ApplicationRoleTypeID is removed since the route already fixes it.
				form.Items.RemoveBy(nameof(ApplicationRoleTypeID));
				form.Label.Text = "Add Teacher to Course Template";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForApplicationRoleTypeTemplate"));
				form.Items.ReplaceBy(x => x.PropertyName == nameof(CourseTemplateJoinTeacherID), new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Find an existing Course Template Join Teacher or create a new one..."),
					Layout = FieldSetLayout.Anchor,
					Items = new List<LayoutFieldConfiguration>()
					{
						FieldConfiguration.Auto(nameof(CourseTemplateJoinTeacherID)).WithSize(SizeConfiguration.Anchor95)
					}
				});
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		/// <summary>
		/// Delete action for the role-type grid, carrying the mask and label set in this class's
		/// Delete.
		/// </summary>
		public virtual ActionConfiguration DeleteForApplicationRoleType
		{ 
			get { 
				ActionConfiguration action = RunAdjustment(Delete);
				action.Command = "DELETEFORAPPLICATIONROLETYPE";
				action.Label.Text = "Remove";
				return action;
			}
		}
		#endregion Routes

		#region Form Links
		/// <summary>
		/// Edit link used by the role-type grid's double-click, toolbar and context menu; it opens
		/// CourseTemplateView for the selected row.
		/// </summary>
		public virtual ViewLinkConfiguration EditForApplicationRoleTypeForm
		{ 
			get { return new ViewLinkConfiguration() { ViewName = typeof(CourseTemplateView), Command = "EDIT", Label = LabelConfiguration.TextAndIcon("Edit Course Template", "tw-icon-edit"), Launch = LaunchConfiguration.Window, Selection = SelectionConfiguration.RequiredAndEnableOn() }; }
		}
		/// <summary>
		/// Opens ApplicationRoleTypeView in NEW mode in a window, passing no parameters.
		/// </summary>
		public virtual ViewLinkConfiguration NewCourseTemplateForApplicationRoleType
		{ 
			get { return new ViewLinkConfiguration() { ViewName = typeof(ApplicationRoleTypeView), Command = "NEW", Label = LabelConfiguration.TextAndIcon("Create New Course Template", "tw-icon-edit"), Launch = LaunchConfiguration.Window, IgnoreParameters = new List<string>() {"*"}}; }
		}

		#endregion Form Links
		#region  Special Form Adjustments
		#endregion
 		#region Routes
		/// <summary>
		/// Grid state for the teachers on one course template, loaded through
		/// App.GetByCourseTemplateID and matched on CourseTemplateID.
		/// </summary>
		public virtual StateConfiguration ForCourseTemplate
		{ 
			get { 
				StateConfiguration state = RunAdjustment(Grid);
				state.Command = "FORCOURSETEMPLATE";
				state.LayoutCommand = "FORCOURSETEMPLATEFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(CourseTemplateJoinTeacher.App), nameof(CourseTemplateJoinTeacher.App.GetByCourseTemplateID)); 
				state.OperatingOnTypeMatchPropertyName = "CourseTemplateID";
				List<Type> operatingOnTypes = state.OperatingOnTypes ?? new List<Type>();
				if (!operatingOnTypes.Contains(typeof(Teacher))) operatingOnTypes.Add(typeof(Teacher));
				if (!operatingOnTypes.Contains(typeof(CourseTemplate))) operatingOnTypes.Add(typeof(CourseTemplate));
				
				return state;
			}
		}
		/// <summary>
		/// Course-template grid form, built like the teacher version but hiding the template column
		/// and pointing at the course-template members.
		/// </summary>
		public virtual LayoutConfiguration ForCourseTemplateForm
		{ 
			get { 
				LayoutConfiguration form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORCOURSETEMPLATEFORM";
				form.Items.ChangeBy(
					a => a is GridConfiguration,
					a => {
						GridConfiguration grid = (a as GridConfiguration);
						// All rows belong to the chosen template, so its title column is removed.
						grid.ColumnSetup.RemoveBy("CourseTemplateTitle");
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForCourseTemplate"; x.Title = "Remove"; return x; });
                        grid.DoubleClickPropertyName = "EditForCourseTemplateForm";
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForCourseTemplateForm", Title = "Edit Teacher" });
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Teacher"; return x; });
                        return grid;
					}
				);
				form.TopToolbar.ChangePropertyName("New", "NewForCourseTemplate");
				if (form.InitialSort == null) AdjustGridSort(form);
                form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForCourseTemplateForm"));
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForCourseTemplate");
                form.Label = LabelConfiguration.TextOnly("Using this Course Template");
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
			}
		}
		/// <summary>
		/// Header template used by NewForCourseTemplateForm, showing the Title from the view
		/// context.
		/// </summary>
		[TemplateField]
		public string NewForCourseTemplateTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Teacher to Course Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}
		/// <summary>
		/// New state for the course-template route, paired with NewForCourseTemplateForm through
		/// its LayoutCommand.
		/// </summary>
		public virtual StateConfiguration NewForCourseTemplate
		{ 
			get { 
				StateConfiguration state = RunAdjustment(New);
               state.Command = "NEWFORCOURSETEMPLATE";
               state.LayoutCommand = "NEWFORCOURSETEMPLATEFORM";
               state.Label = LabelConfiguration.TextAndIcon(null ,"tw-icon-addnew");
				return state;
			}
		}
		/// <summary>
		/// New form opened from a course template: the template is fixed by the route, and the
		/// teacher is picked in a wrapped field.
		/// </summary>
		public virtual LayoutConfiguration NewForCourseTemplateForm
		{ 
			get { 
				LayoutConfiguration form = RunAdjustment(NewForm);
				ParameterMap parameters = new ParameterMap(nameof(TeacherTitle), nameof(TeacherTitle));
                form.LayoutCommand = "NEWFORCOURSETEMPLATEFORM";
				// CourseTemplateID is removed because the route supplies it.
				form.Items.RemoveBy(nameof(CourseTemplateID));
				form.Label.Text = "Add Teacher to Course Template";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCourseTemplateTemplate"));
				// The TeacherID field is wrapped in an anchored fieldset at 95 percent width with
				// a search hint.
				form.Items.ReplaceBy(x => x.PropertyName == nameof(TeacherID), new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Find an existing Teacher or create a new one..."),
					Layout = FieldSetLayout.Anchor,
					Items = new List<LayoutFieldConfiguration>()
					{
						FieldConfiguration.Auto(nameof(TeacherID)).WithSize(SizeConfiguration.Anchor95)
					}
				});
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		/// <summary>
		/// Delete action for the course-template grid, built from this class's Delete.
		/// </summary>
		public virtual ActionConfiguration DeleteForCourseTemplate
		{ 
			get { 
				ActionConfiguration action = RunAdjustment(Delete);
				action.Command = "DELETEFORCOURSETEMPLATE";
				action.Label.Text = "Remove";
				return action;
			}
		}
		#endregion Routes

		#region Form Links
		/// <summary>
		/// Opens TeacherView in EDIT mode in a window for the selected row; the course-template
		/// grid uses it for double-click and its toolbar.
		/// </summary>
		public virtual ViewLinkConfiguration EditForCourseTemplateForm
		{ 
			get { return new ViewLinkConfiguration() { ViewName = typeof(TeacherView), Command = "EDIT", Label = LabelConfiguration.TextAndIcon("Edit Teacher", "tw-icon-edit"), Launch = LaunchConfiguration.Window, Selection = SelectionConfiguration.RequiredAndEnableOn() }; }
		}
		/// <summary>
		/// Opens CourseTemplateView in NEW mode in a window, with all parameters ignored.
		/// </summary>
		public virtual ViewLinkConfiguration NewTeacherForCourseTemplate
		{ 
			get { return new ViewLinkConfiguration() { ViewName = typeof(CourseTemplateView), Command = "NEW", Label = LabelConfiguration.TextAndIcon("Create New Teacher", "tw-icon-edit"), Launch = LaunchConfiguration.Window, IgnoreParameters = new List<string>() {"*"}}; }
		}

		#endregion Form Links
		#region  Special Form Adjustments
		#endregion
		#endregion Routes
		#region Granular Overrides
		/// <summary>
		/// Default grid columns in display order; a width of 0 keeps each key column in the data
		/// without giving it visible width.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				FastColumnList columns = new FastColumnList();

				columns.Add(nameof(CourseTemplateJoinTeacherID), 0);
				// Each visible title column is 120 wide, and AdjustGridColumns widens the template
				// title to 300 when applied.
				columns.Add(nameof(CourseTemplateTitle), 120);
				columns.Add(nameof(CourseTemplateID), 0);
				columns.Add(nameof(TeacherTitle), 120);
				columns.Add(nameof(TeacherID), 0);
				columns.Add(nameof(ApplicationRoleTypeTitle), 120);
				columns.Add(nameof(ApplicationRoleTypeID), 0);
				columns.Add(nameof(Default), 63);
				
				return columns;
			}
		}
		
		public override string GridLabelText => "Course Template Join Teachers";
        /// <summary>
        /// Rows sort by template title ascending unless a form already has its own InitialSort.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy() { PropertyName = "CourseTemplateTitle", Direction = SortDirection.Ascending };
		public override string EditFormTitle => "Edit  Teacher to Course Template ";

        /// <summary>
        /// Edit-form header showing the teacher and template titles; those values reach the form
        /// because EditFormAdditionalDataFields adds both title fields.
        /// </summary>
        [TemplateField]
        public string HeaderForEdit { get { return "<div style='padding: 10px;'>Teacher :&nbsp;&nbsp;<b>{{TeacherTitle}}</b><br/><br/>Course Template:&nbsp;&nbsp;<b>{{CourseTemplateTitle}}</b></div>"; } }

        /// <summary>
        /// The edit form is built from the new-form items, with the two key pickers swapped for a
        /// header and link buttons, so the pairing is read-only here.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // An OverrideNewFormItems list, when set, is used instead of adjusting
                // NewFormFields.
                List<LayoutFieldConfiguration> items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // Two buttons open the linked edit views, each needing a selection and picking the
                // first row.
                items.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>(){
                    FieldConfiguration.Button("EditForTeacherForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                    FieldConfiguration.Button("EditForCourseTemplateForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                }));
                // Inserted at index 0 after the buttons, so the header ends up first and the
                // button row second.
                items.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
                // Removing both keys leaves only the role type and default editable.
                items.RemoveBy(nameof(TeacherID));
                items.RemoveBy(nameof(CourseTemplateID));
                // Appends the fieldset built around the record key, placed after all other edit
                // fields.
                items.Add(GetModifiableFieldset(nameof(CourseTemplateJoinTeacherID)));
            return items;
            }
        }
        
        /// <summary>
        /// Data fields loaded with the edit form beyond its visible fields: the new-form extras
        /// plus audit stamps and the three titles.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from NewFormAdditionalDataFields, so a subclass that changes that list
                // changes this one too.
                string[] adds = NewFormAdditionalDataFields;
                List<string> addsList = adds.ToList();
                // Each Contains check stops a name already in the list from being added again;
                // with the default one-entry list the result has eight names.
                if (!addsList.Contains(nameof(Created))) addsList.Add(nameof(Created));
                if (!addsList.Contains(nameof(CreatedBy))) addsList.Add(nameof(CreatedBy));
                if (!addsList.Contains(nameof(Modified))) addsList.Add(nameof(Modified));
                if (!addsList.Contains(nameof(ModifiedBy))) addsList.Add(nameof(ModifiedBy));
                if (!addsList.Contains(nameof(CourseTemplateTitle))) addsList.Add(nameof(CourseTemplateTitle));
                if (!addsList.Contains(nameof(TeacherTitle))) addsList.Add(nameof(TeacherTitle));
                if (!addsList.Contains(nameof(ApplicationRoleTypeTitle))) addsList.Add(nameof(ApplicationRoleTypeTitle));
                 adds = addsList.ToArray();
                return adds;
            }
        }
        public override string NewFormTitle => "Add  Teacher to Course Template ";
        /// <summary>
        /// New records are entered with template, teacher, role type and default; the route forms
        /// remove whichever of these their route fixes.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
        {
            FieldConfiguration.Auto(nameof(CourseTemplateID)),
            FieldConfiguration.Auto(nameof(TeacherID)),
            FieldConfiguration.Auto(nameof(ApplicationRoleTypeID)),
            FieldConfiguration.Auto(nameof(Default)),
        };
        /// <summary>
        /// The key is sent with the new form as data although no visible field shows it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new string[] { nameof(CourseTemplateJoinTeacherID) };
		/// <summary>
		/// The label pairs the Remove text with a remove icon instead of the base delete label.
		/// </summary>
		public override LabelConfiguration DeleteLabel => LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
		/// <summary>
		/// Adds the Removing... mask to the base Delete action; the DeleteFor actions start from
		/// this property, so they show the same mask.
		/// </summary>
		public override ActionConfiguration Delete
		{
			get
			{
				ActionConfiguration action = base.Delete;
				action.Mask = "Removing...";
				return action;
			}
		}
		#endregion
		#endregion
	}
}
