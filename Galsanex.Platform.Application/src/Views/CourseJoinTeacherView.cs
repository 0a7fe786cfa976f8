/*
 * Configures the admin and portal screens for records that link a course, a teacher and an
 * application role type. Attributes on the properties drive the pickers, grids and new/edit forms.
 * The property getters return state, form, action and link configurations, and other
 * configurations refer to them by name as strings. Each state defined here names a LayoutCommand
 * that matches the LayoutCommand of a form defined beside it. The teacher, course and role-type
 * groups each build a filtered grid, a new form and a remove action from the base Grid, GridForm,
 * New, NewForm and Delete. The nested NiceView adds computed columns and portal states and forms
 * built on ForTeacher and ForTeacherForm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Caching;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;
using System.Runtime.CompilerServices;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// Adding Teacher(s) to a Course | Adding Course(s) to a Teacher | Viewing/Editing the ApplicationRoleType Association of a Teacher and a Course
	/// </summary>
	public class CourseJoinTeacherView : CrudViewBaseSimple<CourseJoinTeacher, CourseJoinTeacher.Full, CourseJoinTeacher.App, tw_CourseJoinTeacher, Guid>
	{

		#region *** TABLE INFO ***
		/// <summary>
		/// Table:     tw_CourseJoinTeacher
		/// Schema:    platform
		/// PrimaryKey: CourseJoinTeacherID
		/// App.Clas:   CourseJoinTeacher.App
		/// </summary>
		#endregion

		#region *** PRIMARY KEY ***

		[PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Course Join Teacher"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
		public virtual Guid CourseJoinTeacherID { get; set; }

		#endregion

		#region *** PROPERTIES ***

		/// <summary>Column: CourseID, DataType: uniqueidentifier</summary>
		[PicklistField(PicklistName = typeof(Course.CoursePickList), Mode = PicklistMode.PicklistAuto), ForeignKey(typeof(Course), "Title", "CourseTitle", "Course"), IsRequired, NiceName("Course"), Sortable, DataField, DoNotEncode]
		public virtual Guid CourseID { get; set; }

		/// <summary>calculation: View_tw_CourseJoinTeacher.CourseTitle</summary>
		[DataField, Sortable, Searchable, NiceName("Course")]
		public string CourseTitle { get; set; }

		/// <summary>Column: TeacherID, DataType: uniqueidentifier</summary>
		[PicklistField(PicklistName = typeof(ActiveTeacherPickList), Mode = PicklistMode.PicklistAuto), ForeignKey(typeof(Teacher), "TeacherID", "TeacherTitle", "Teacher"), IsRequired, NiceName("Teacher"), Sortable, DataField, DoNotEncode]
		public virtual Guid TeacherID { get; set; }

		/// <summary>Calc: tw_CourseJoinTeacher.TeacherTitle</summary>
		[DataField, Sortable, Searchable, NiceName("Teacher")]
		public string TeacherTitle { get; set; }

		/// <summary>Column: ApplicationRoleTypeID, DataType: uniqueidentifier</summary>
		[PicklistField(PicklistName = typeof(TeacherApplicationRoleTypePicklist), Mode = PicklistMode.PicklistAuto), ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type"), IsRequired, NiceName("Application Role Type"), Sortable, DataField, DoNotEncode]
		public virtual Guid ApplicationRoleTypeID { get; set; }

		/// <summary>Calc: View_tw_CourseJoinTeacher.ApplicationRoleTypeTitle</summary>
		[DataField, Sortable, Searchable, NiceName("Application Role Type")]
		public string ApplicationRoleTypeTitle { get; set; }

		/// <summary>Column: Default, DataType: bit</summary>
		[NiceName("Default"), Sortable, DataField, DoNotEncode,  BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
		public virtual bool Default { get; set; }

		/// <summary>Column: Created, DataType: datetime</summary>
		[IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.WeiredFormat)]
		public virtual DateTime Created { get; set; }

		/// <summary>Column: CreatedBy, DataType: uniqueidentifier</summary>
		[NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
		public virtual Guid? CreatedBy { get; set; }

		/// <summary>Column: Modified, DataType: datetime</summary>
		[IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.WeiredFormat)]
		public virtual DateTime Modified { get; set; }

		/// <summary>Column: ModifiedBy, DataType: uniqueidentifier</summary>
		[NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		/// <summary>
		/// Term title is not stored on the join row. ChangeForTeacherForm adds it to the layout's
		/// data fields and shows it as a 240-wide grid column.
		/// </summary>
		[DataField, NiceName("Term"), Sortable]
		public string TermTitle { get; set; }

		/// <summary>
		/// Nullable, so a row without a term carries null. ChangeForTeacherForm requests it as a
		/// data field and binds its By Term toolbar picklist to this name as a Guid.
		/// </summary>
		[DataField, Sortable]
		public Guid? TermID { get; set; }

		/// <summary>
		/// Carries the impersonation session id. The LaunchImpersonate method returns an object
		/// with a SessionID member, and LaunchImpersonateForm lists SessionID as its only data
		/// field and places it in the portal link template.
		/// </summary>
		[DataField]
		public Guid? SessionID { get; set; }

		#endregion

		#region *** RELATIONSHIPS ***
		#endregion

		#region *** HELPERS ***

		/// <summary>
		/// This can be used to change what is seen in New, Grid, and Edit
		/// </summary>
		public override string GridInitialSortProperty
		{
			// Default is a bit column. In a descending sort, rows with true come before rows with
			// false when this property drives the initial order. GridInitialSort further down
			// separately names CourseTitle ascending.
			get { return "Default"; }
		}

		/// <summary>
		/// This can be used to change what is seen in New, Grid, and Edit
		/// </summary>
		public override SortDirection GridInitialSortDirection
		{
			get { return SortDirection.Descending; }
		}


        /// <summary>
        /// Edit button label
        /// </summary>
        public override LabelConfiguration EditButtonLabel
        {
            get
            {
                // Gives the standard edit button a custom text and an icon, which is referenced by
                // its CSS class name.
                return LabelConfiguration.TextAndIcon("Edit Bridge", "tw-icon-wrench");
            }
        }

        /// <summary>
        /// This is basically like a controller action
        /// </summary>
        public override MethodConfiguration NewMethodConfiguration
        {
            // New records go through CourseJoinTeacher.App.NewWithAppRole, named as a string.
            // Renaming that method therefore shows up only at run time, not at build time.
            get { return MethodConfiguration.MethodInvoke(typeof(CourseJoinTeacher.App), "NewWithAppRole"); }
        }

        /// <summary>
        /// Regroups the flat new-form field list into horizontal rows. EditFormFields reuses this
        /// result whenever OverrideNewFormItems is null.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // Course and teacher pickers are put side by side in one horizontal row.
            var withcourseteacher = Fields.MoveIntoHorizontal(new Fields.Horizontal() { "CourseID", "TeacherID" });
            // Chains on the list returned by the first call, not on Fields, so the course/teacher
            // grouping is kept when Default gets its own row.
            var withdefault = withcourseteacher.MoveIntoHorizontal(new Fields.Horizontal() { "Default" });
            return withdefault;
        }

        /// <summary>
        /// Adjusts a teacher-scoped layout: it widens the course column, adds a term column and a
        /// By Term filter preset to the current term, and requests TermTitle and TermID with each
        /// row. The layout must contain a grid and a top toolbar, because neither is null-checked
        /// here.
        /// </summary>
        public LayoutConfiguration ChangeForTeacherForm(LayoutConfiguration layout)
        {
            var grid = layout.Items.GetFirstGrid();
            // Course title is widened to 200 because the term column added next takes the room of
            // the teacher columns that this context does not need.
            grid.ColumnSetup.ChangeWidth("CourseTitle", 200);
            grid.ColumnSetup.Add(GridColumnConfiguration.Simple("TermTitle", 240));

            // Reads the CurrentTerm client setting, which may yield null when no current term is
            // set.
            var currentTermID = ClientSettingBase<Guid?, CurrentTerm>.GetOtherOrValue();
            // Passes a real null when there is no current term, so the picklist gets no preset
            // value. Otherwise it gets the Guid in its string form.
            var currentTermIDString = currentTermID == null ? (string)null : currentTermID.ToString();
            // Inserts the picklist right after the first toolbar item of type Label. It is bound
            // to TermID as a Guid, is 300 wide, has the caption By Term and uses the current term
            // string as its initial value.
            layout.TopToolbar.InsertAfter(t => t.Type == ToolbarItemType.Label, ToolbarItemConfiguration.Picklist(typeof(Term.TermPickList), "TermID", PrimitiveType.Guid, "By Term", 300, false, false, false, true, currentTermIDString));
            // Term title and id are added to the data fields so each row returned to the grid
            // includes them. Without TermTitle the new column would stay empty.
            layout.DataFields.Add("TermTitle");
            layout.DataFields.Add("TermID");

            return layout;
        }

        /// <summary>
        /// Swaps the first item of a new form for a header naming the teacher. Items must not be
        /// empty: on an empty List, RemoveAt(0) throws ArgumentOutOfRangeException.
        /// </summary>
        public LayoutConfiguration ChangeNewForTeacherForm(LayoutConfiguration form)
        {
            form.Items.RemoveAt(0);
            // Inside the with block, PersonTitle is read from the __view context rather than from
            // the row being created.
            form.Items.InsertAt(0, FieldConfiguration.TemplateField("<div class='tw-info-header'>Add Teacher <b>{{#with __view}}{{PersonTitle}}{{/with}}</b> to Course</div>"));

            return form;
        }

        public LayoutConfiguration ChangeForCourseForm(LayoutConfiguration layout)
        {
            // The impersonate action is added only when the layout already has a top toolbar.
            // Otherwise the layout is returned unchanged.
            if(layout.TopToolbar != null)
            {
                layout.TopToolbar.Add(ToolbarItemConfiguration.Action("LaunchImpersonate").WithCtrlKey("I"));
            }
            return layout;
        }

        /// <summary>
        /// Prepares a portal session for the selected teacher's user account
        /// </summary>
        public StateConfiguration LaunchImpersonate
        {
            // Builds a fresh state on each read. The lambda runs per invocation with the selected
            // row's values in p. Its one-row result supplies SessionID to LaunchImpersonateForm
            // through the shared LAUNCHIMPERSONATEFORM layout command.
            get
            {
                var state = new StateConfiguration();
                state.Command = "LAUNCHIMPERSONATE";
                state.LayoutCommand = "LAUNCHIMPERSONATEFORM";
                state.Label = LabelConfiguration.TextAndIcon("Impersonate", "tw-icon-impersonate");
                // A selection is required and the first row is picked automatically, so the method
                // has a row to read TeacherID from.
                state.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                state.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var currentUserID = PermissionHelper.CurrentUserID;
                    // The logged-in user's id is the second value stored in the cache entry.
                    // Without it the call stops before any lookup or cache write.
                    if (!currentUserID.HasValue) throw new Exception("You must be logged-in to use this function!");

                    // A row without TeacherID passes null to the lookup. GetValueOrDefault turns a
                    // null user id into Guid.Empty, which the next check rejects.
                    var userID = Teacher.App.GetMostRecentUserIDByTeacherID(p.GetValueOr<Guid?>("TeacherID", null)).GetValueOrDefault();
                    if (userID == Guid.Empty) throw new Exception("Sorry, the person you selected does not have a user account so you cannot impersonate them!");

                    // Uses the ASP.NET application cache of the current request, so this needs an
                    // HttpContext. Entries are shared by all requests of the same application, not
                    // tied to this user's session.
                    var cache = System.Web.HttpContext.Current.Cache;
                    // A new Guid per call, so each impersonation gets its own cache key.
                    var sessionID = Guid.NewGuid();
                    // Packs both ids with a double bar, the impersonated user first. For user A
                    // selected by logged-in user B, the value is "A||B".
                    var sessionValue = string.Format("{0}||{1}", userID, currentUserID);
                    // Keyed by the session Guid's string form, with an absolute expiry one day
                    // from now. TimeSpan.Zero equals Cache.NoSlidingExpiration, so the entry does
                    // not slide. Cache.Add keeps an existing entry under the same key rather than
                    // replacing it.
                    cache.Add(sessionID.ToString(), sessionValue, null, DateTime.Now.AddDays(1), TimeSpan.Zero, CacheItemPriority.Normal, null);
                    // A one-element list whose SessionID member matches the data field declared by
                    // LaunchImpersonateForm.
                    return new List<object>() { new { SessionID = sessionID } };
                });
                return state;
            }
        }

        public LayoutConfiguration LaunchImpersonateForm
        {
            get
            {
                // Built from scratch rather than from a base form. It only needs SessionID and a
                // Close action, and its LayoutCommand ties it to the LaunchImpersonate state.
                var form = new FormConfiguration();
                form.LayoutCommand = "LAUNCHIMPERSONATEFORM";
                form.Label = LabelConfiguration.TextOnly("Impersonation Session Ready");
                form.DataFields = new List<string>() { "SessionID" };
                form.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") };
                // The single template field fills {{SessionID}} into the portal link's SESSION
                // query value and opens it in a new browser tab.
                form.Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.TemplateField("Your impersonation session is ready to go:<br/><a target=\"_blank\" href=\"/portal?SESSION={{SessionID}}\">Impersonate Person</a>")
                };
                return form;
            }
        }

        #endregion

        #region *** FOR TEACHER ***

        public virtual StateConfiguration ForTeacher
        {
            get
            {
                // Starts from an adjusted copy of the base Grid state and retargets it. Rows come
                // from GetByTeacherID, and TeacherID is named as the property to match.
                var state = base.RunAdjustment(this.Grid);
                state.Command = "FORTEACHER";
                state.LayoutCommand = "FORTEACHERFORM";
                // Loader named as a string on CourseJoinTeacher.App, so it must keep that exact
                // name.
                state.Method = MethodConfiguration.MethodInvoke(typeof(CourseJoinTeacher.App), "GetByTeacherID");
                state.OperatingOnTypeMatchPropertyName = "TeacherID";
                var types = state.OperatingOnTypes ?? new List<Type>();
                if (!types.Contains(typeof(Teacher))) types.Add(typeof(Teacher));
                if (!types.Contains(typeof(Course))) types.Add(typeof(Course));
                return state;
            }
        }

        public virtual LayoutConfiguration ForTeacherForm
        {
            get
            {
                // Derives the teacher-scoped grid form from the base GridForm.
                var form = base.RunAdjustment(this.GridForm);
                form.LayoutCommand = "FORTEACHERFORM";
                // Only items that are a GridConfiguration are rewritten. The teacher column goes
                // because every row shown here shares one teacher, and the grid's Delete and Edit
                // entries are retargeted to the teacher-scoped members.
                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("TeacherTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForTeacher";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForTeacherForm";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForTeacherForm", Title = "Edit Teacher" });
                    // This runs after the insertion but matches PropertyName exactly "Edit". The
                    // new EditForTeacherForm entry therefore keeps its own title.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Teacher";
                        return x;
                    });
                    return grid;
                });
                // New and Delete toolbar buttons are renamed so this form creates and removes
                // through NewForTeacher and DeleteForTeacher.
                form.TopToolbar.ChangePropertyName("New", "NewForTeacher");
                // AdjustGridSort is applied only when the base form did not already bring an
                // initial sort.
                if (form.InitialSort == null) AdjustGridSort(form);
                // The teacher-scoped edit link is placed just before the Edit button.
                form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForTeacherForm"));
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForTeacher");
                form.Label = LabelConfiguration.TextOnly("Belongs to Courses");
                // The Tree button is removed only when a bottom toolbar exists.
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
                // Focus is chosen after all item changes, so it points at a field that is still on
                // the final form.
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        [TemplateField]
        public string NewForTeacherTemplate
        {
            get { return "<div class='tw-info-header'>Add Teacher <b>{{#with __view}}{{TeacherID}}{{/with}}</b> to Course</div>"; }
        }

        public virtual StateConfiguration NewForTeacher
        {
            get
            {
                // Based on the base New state. Its LayoutCommand points at NewForTeacherForm, and
                // the label keeps only the add icon with no text.
                var state = base.RunAdjustment(this.New);
                state.Command = "NEWFORTEACHER";
                state.LayoutCommand = "NEWFORTEACHERFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        public virtual LayoutConfiguration NewForTeacherForm
        {
            get
            {
                // Starts from the base new form, whose fields come from NewFormFields regrouped by
                // AdjustNewFormItems.
                var form = base.RunAdjustment(this.NewForm);
                form.LayoutCommand = "NEWFORTEACHERFORM";
                // Teacher is not picked on this form, so its field is removed. Course is the field
                // left to choose.
                form.Items.RemoveBy("TeacherID");
                form.Label.Text = "Add Course to Teacher";
                // Inserted at index 0 so the NewForTeacherTemplate header renders above every
                // field.
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTeacherTemplate"));
                // The course picker is wrapped in an anchored fieldset whose caption invites
                // finding or creating a course. The picker itself is sized at Anchor95.
                form.Items.ReplaceBy(x => x.PropertyName == "CourseID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Course or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("CourseID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                // SaveNewAndContinue is renamed to SaveNewAndNew, and Enter is then bound to that
                // renamed button.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        public virtual ActionConfiguration DeleteForTeacher
        {
            get
            {
                // Built from this.Delete, so it inherits the "Removing..." mask set in the Delete
                // override. The label text is changed in place, which relies on Label being
                // non-null.
                var action = base.RunAdjustment(this.Delete);
                action.Command = "DELETEFORTEACHER";
                action.Label.Text = "Remove";
                return action;
            }
        }

        public virtual ViewLinkConfiguration EditForTeacherForm
        {
            get
            {
                var link = new ViewLinkConfiguration();
                // Opens CourseView's EDIT command in a separate window. A selected row is
                // required, and the action stays enabled only with a selection.
                link.ViewName = typeof(CourseView);
                link.Command = "EDIT";
                link.Label = LabelConfiguration.TextAndIcon("Edit Course", "tw-icon-edit");
                link.Launch = LaunchConfiguration.Window;
                link.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return link;
            }
        }

        public virtual ViewLinkConfiguration NewCourseForTeacher
        {
            get
            {
                var link = new ViewLinkConfiguration();
                link.ViewName = typeof(TeacherView);
                link.Command = "NEW";
                link.Label = LabelConfiguration.TextAndIcon("Create New Course", "tw-icon-edit");
                link.Launch = LaunchConfiguration.Window;
                link.IgnoreParameters = new List<string>() { "*" };
                return link;
            }
        }

        #endregion

        #region *** FOR APPLICATION ROLE TYPE ***

        public virtual StateConfiguration ForApplicationRoleType
        {
            get
            {
                // Same shape as ForTeacher, but rows come from GetByApplicationRoleTypeID and
                // ApplicationRoleTypeID is named as the match property.
                var state = base.RunAdjustment(this.Grid);
                state.Command = "FORAPPLICATIONROLETYPE";
                state.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(CourseJoinTeacher.App), "GetByApplicationRoleTypeID");
                state.OperatingOnTypeMatchPropertyName = "ApplicationRoleTypeID";
                var types = state.OperatingOnTypes ?? new List<Type>();
                if (!types.Contains(typeof(Teacher))) types.Add(typeof(Teacher));
                if (!types.Contains(typeof(Course))) types.Add(typeof(Course));
                return state;
            }
        }

        public virtual LayoutConfiguration ForApplicationRoleTypeForm
        {
            get
            {
                // Derives the role-type-scoped grid form. The changes mirror ForTeacherForm, with
                // role-type member names.
                var form = base.RunAdjustment(this.GridForm);
                form.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    // Rows here share one role type, so its title column is dropped.
                    grid.ColumnSetup.RemoveBy("ApplicationRoleTypeTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForApplicationRoleType";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForApplicationRoleTypeForm";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForApplicationRoleTypeForm", Title = "Edit Teacher" });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Teacher";
                        return x;
                    });
                    return grid;
                });
                form.TopToolbar.ChangePropertyName("New", "NewForApplicationRoleType");
                if (form.InitialSort == null) AdjustGridSort(form);
                form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForApplicationRoleTypeForm"));
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForApplicationRoleType");
                // Caption for the role-type-scoped grid.
                form.Label = LabelConfiguration.TextOnly("Course Join Teachers");
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        [TemplateField]
        public string NewForApplicationRoleTypeTemplate
        {
            get { return "<div class='tw-info-header'>Add Teacher to Course <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
        }

        public virtual StateConfiguration NewForApplicationRoleType
        {
            get
            {
                // Based on the base New state, pointing at NewForApplicationRoleTypeForm with an
                // icon-only label.
                var state = base.RunAdjustment(this.New);
                state.Command = "NEWFORAPPLICATIONROLETYPE";
                state.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        public virtual LayoutConfiguration NewForApplicationRoleTypeForm
        {
            get
            {
                var form = base.RunAdjustment(this.NewForm);
                form.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
                // Role type is not picked on this form, so its field is removed. The header
                // template reads Title from the __view context.
                form.Items.RemoveBy("ApplicationRoleTypeID");
                form.Label.Text = "Add Teacher to Course";
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForApplicationRoleTypeTemplate"));
                form.Items.ReplaceBy(x => x.PropertyName == "CourseJoinTeacherID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Course Join Teacher or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("CourseJoinTeacherID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        public virtual ActionConfiguration DeleteForApplicationRoleType
        {
            get
            {
                // Derived from this.Delete like the other remove actions, so it inherits the
                // Removing... mask.
                var action = base.RunAdjustment(this.Delete);
                action.Command = "DELETEFORAPPLICATIONROLETYPE";
                action.Label.Text = "Remove";
                return action;
            }
        }

        public virtual ViewLinkConfiguration EditForApplicationRoleTypeForm
        {
            get
            {
                var link = new ViewLinkConfiguration();
                // Opens CourseView's EDIT command in a window for the selected row.
                link.ViewName = typeof(CourseView);
                link.Command = "EDIT";
                link.Label = LabelConfiguration.TextAndIcon("Edit Course", "tw-icon-edit");
                link.Launch = LaunchConfiguration.Window;
                link.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return link;
            }
        }

        public virtual ViewLinkConfiguration NewCourseForApplicationRoleType
        {
            get
            {
                var link = new ViewLinkConfiguration();
                link.ViewName = typeof(ApplicationRoleTypeView);
                link.Command = "NEW";
                link.Label = LabelConfiguration.TextAndIcon("Create New Course", "tw-icon-edit");
                link.Launch = LaunchConfiguration.Window;
                link.IgnoreParameters = new List<string>() { "*" };
                return link;
            }
        }

        #endregion

        #region *** FOR COURSE ***

        public virtual StateConfiguration ForCourse
        {
            get
            {
                // Course-scoped grid state: rows come from GetByCourseID, and CourseID is named as
                // the match property.
                var state = base.RunAdjustment(this.Grid);
                state.Command = "FORCOURSE";
                state.LayoutCommand = "FORCOURSEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(CourseJoinTeacher.App), "GetByCourseID");
                state.OperatingOnTypeMatchPropertyName = "CourseID";
                var types = state.OperatingOnTypes ?? new List<Type>();
                if (!types.Contains(typeof(Teacher))) types.Add(typeof(Teacher));
                if (!types.Contains(typeof(Course))) types.Add(typeof(Course));
                return state;
            }
        }

        public virtual LayoutConfiguration ForCourseForm
        {
            get
            {
                // Derives the course-scoped grid form. Here the edit link leads to the teacher
                // instead of the course.
                var form = base.RunAdjustment(this.GridForm);
                form.LayoutCommand = "FORCOURSEFORM";
                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    // Rows here share one course, so the course title column is dropped.
                    grid.ColumnSetup.RemoveBy("CourseTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForCourse";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForCourseForm";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForCourseForm", Title = "Edit Teacher" });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Teacher";
                        return x;
                    });
                    return grid;
                });
                form.TopToolbar.ChangePropertyName("New", "NewForCourse");
                if (form.InitialSort == null) AdjustGridSort(form);
                form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForCourseForm"));
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForCourse");
                // Caption for the list of teachers attached to the viewed course.
                form.Label = LabelConfiguration.TextOnly("Using this Course");
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        [TemplateField]
        public string NewForCourseTemplate
        {
            get { return "<div class='tw-info-header'>Add Teacher to Course <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
        }

        public virtual StateConfiguration NewForCourse
        {
            get
            {
                // Based on the base New state, pointing at NewForCourseForm with an icon-only
                // label.
                var state = base.RunAdjustment(this.New);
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
                var form = base.RunAdjustment(this.NewForm);
                form.LayoutCommand = "NEWFORCOURSEFORM";
                // Course is not picked on this form, so its field is removed. The teacher picker
                // is then wrapped in an anchored fieldset.
                form.Items.RemoveBy("CourseID");
                form.Label.Text = "Add Teacher to Course";
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCourseTemplate"));
                form.Items.ReplaceBy(x => x.PropertyName == "TeacherID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Teacher or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("TeacherID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                // Enter triggers SaveNewAndNew, the renamed SaveNewAndContinue button, as in the
                // other new forms.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        public virtual ActionConfiguration DeleteForCourse
        {
            get
            {
                // Derived from this.Delete, so it carries the Removing... mask. Only the command
                // and label text change.
                var action = base.RunAdjustment(this.Delete);
                action.Command = "DELETEFORCOURSE";
                action.Label.Text = "Remove";
                return action;
            }
        }

        public virtual ViewLinkConfiguration EditForCourseForm
        {
            get
            {
                var link = new ViewLinkConfiguration();
                // Opens TeacherView's EDIT command in a window for the selected row, matching the
                // Edit Teacher label.
                link.ViewName = typeof(TeacherView);
                link.Command = "EDIT";
                link.Label = LabelConfiguration.TextAndIcon("Edit Teacher", "tw-icon-edit");
                link.Launch = LaunchConfiguration.Window;
                link.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return link;
            }
        }

        public virtual ViewLinkConfiguration NewTeacherForCourse
        {
            get
            {
                var link = new ViewLinkConfiguration();
                link.ViewName = typeof(CourseView);
                link.Command = "NEW";
                link.Label = LabelConfiguration.TextAndIcon("Create New Teacher", "tw-icon-edit");
                link.Launch = LaunchConfiguration.Window;
                link.IgnoreParameters = new List<string>() { "*" };
                return link;
            }
        }

        #endregion

        #region *** GRID ***

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // FastColumnList collects name and width pairs and is cast to the base list type
                // on return. The three ids have width 0, so they stay among the columns with no
                // visible width. CourseTitle and TeacherTitle take 120 each, and Default takes 63.
                var columns = new FastColumnList();
                columns.Add("CourseJoinTeacherID", 0);
                columns.Add("CourseTitle", 120);
                columns.Add("CourseID", 0);
                columns.Add("TeacherTitle", 120);
                columns.Add("TeacherID", 0);
                columns.Add("Default", 63);
                return (List<GridColumnConfiguration>)columns;
            }
        }

        public override string GridLabelText
        {
            get { return "Course Join Teachers"; }
        }

        public override SortBy GridInitialSort
        {
            // Grid opens sorted by course title, A to Z.
            get { return new SortBy() { PropertyName = "CourseTitle", Direction = SortDirection.Ascending }; }
        }

        #endregion

        #region *** EDIT ***

        public override string EditFormTitle
        {
            get { return "Edit  Teacher to Course "; }
        }

        [TemplateField]
        public string HeaderForEdit
        {
            // Shows TeacherTitle and CourseTitle as read-only text. EditFormAdditionalDataFields
            // makes sure both titles are loaded for the edit form.
            get { return "<div style='padding: 10px;'>Teacher :&nbsp;&nbsp;<b>{{TeacherTitle}}</b><br/><br/>Course:&nbsp;&nbsp;<b>{{CourseTitle}}</b></div>"; }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // When OverrideNewFormItems is set, it takes precedence over regrouping
                // NewFormFields. Either way, the list is then changed in place by the steps below.
                var fields = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
                // Adds a 70-high row with buttons for the teacher-scoped and course-scoped edit
                // links. Each button auto-selects the first row.
                fields.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Button("EditForTeacherForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                    FieldConfiguration.Button("EditForCourseForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                }));
                // Both inserts use index 0, so the header inserted second ends up first:
                // HeaderForEdit, then the button row, then the regrouped fields.
                fields.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
                // The course and teacher pickers are removed from the edit form. Their titles
                // appear in the header instead.
                fields.RemoveBy("TeacherID");
                fields.RemoveBy("CourseID");
                // Appended after all other fields and keyed on the row's primary key.
                fields.Add(GetModifiableFieldset("CourseJoinTeacherID"));
                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Copies into a new list so the array from NewFormAdditionalDataFields is not
                // altered. Each Contains check prevents duplicates. Starting from
                // {"CourseJoinTeacherID"}, the result has eight names: the id, Created, CreatedBy,
                // Modified, ModifiedBy, CourseTitle, TeacherTitle and ApplicationRoleTypeTitle.
                var dataFields = this.NewFormAdditionalDataFields.ToList();
                if (!dataFields.Contains("Created")) dataFields.Add("Created");
                if (!dataFields.Contains("CreatedBy")) dataFields.Add("CreatedBy");
                if (!dataFields.Contains("Modified")) dataFields.Add("Modified");
                if (!dataFields.Contains("ModifiedBy")) dataFields.Add("ModifiedBy");
                if (!dataFields.Contains("CourseTitle")) dataFields.Add("CourseTitle");
                if (!dataFields.Contains("TeacherTitle")) dataFields.Add("TeacherTitle");
                if (!dataFields.Contains("ApplicationRoleTypeTitle")) dataFields.Add("ApplicationRoleTypeTitle");
                return dataFields.ToArray();
            }
        }

        #endregion

        #region *** NEW ***

        public override string NewFormTitle
        {
            get { return "Add  Teacher to Course "; }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Field order before AdjustNewFormItems regroups them. Course and teacher end up
                // side by side, and Default gets its own row.
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("CourseID"),
                    FieldConfiguration.Auto("TeacherID"),
                    FieldConfiguration.Auto("ApplicationRoleTypeID"),
                    FieldConfiguration.Auto("Default")
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            // The new form carries the primary key, whose NewValue attribute generates a fresh
            // Guid, along with the visible fields.
            get { return new string[] { "CourseJoinTeacherID" }; }
        }

        #endregion

        #region *** DELETE ***

        public override LabelConfiguration DeleteLabel
        {
            get { return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove"); }
        }

        public override ActionConfiguration Delete
        {
            get
            {
                // Adds a mask text, shown while the removal runs, to the base Delete.
                // DeleteForTeacher, DeleteForApplicationRoleType and DeleteForCourse are all built
                // from this.Delete and inherit it.
                var action = base.Delete;
                action.Mask = "Removing...";
                return action;
            }
        }

        #endregion

        #region *** VIEW TYPES ***

        /// <summary>
        /// This is like a ViewModel for various reasons.
        /// It exists to support grids and forms and has
        /// more properties than the base class:
        ///     - Related fields and tables
        ///     - Behaviors and display
        /// </summary>
        public class NiceView : CourseJoinTeacherView
        {
            /// <summary>
            /// Computed once per NiceView instance from a new Occurrence. SystemClassID returns it.
            /// </summary>
            private readonly int _occur_sys_cls_id = new Occurrence().GetSystemClassId();

            #region *** RepositoryView Lookups ***
            #endregion

            #region *** RepositoryView Relationships ***
            #endregion

            #region *** EXTRA PROPERTIES ***

            /// <summary>View Computed Column</summary>
            [DataField, Sortable]
            public string ProgramTitles { get; set; }

            /// <summary>View Computed Column</summary>
            [DataField, Sortable]
            public string TermTitle { get; set; }

            /// <summary>View Computed Column</summary>
            [DataField, NiceName("Attendance")]
            public bool TakeAttendance { get; set; }

            /// <summary>View Computed Column</summary>
            [DataField]
            public Guid? TodayOccurrenceID { get; set; }

            /// <summary>
            /// Course title under the name Title. The associate grid shows and sorts by it, and the
            /// past forms list it as a data field.
            /// </summary>
            [DataField, NiceName("Course"), Sortable]
            public string Title { get; set; }

            /// <summary>
            /// The empty setter discards any assigned value, so the property always returns the id
            /// held in _occur_sys_cls_id.
            /// </summary>
            [DataField]
            public int SystemClassID { get { return _occur_sys_cls_id; } set { } }

            /// <summary>View Computed Column</summary>
            [DataField]
            public bool? IsBlock { get; set; }

            /// <summary>View Computed Column</summary>
            [DataField, Sortable]
            public string BlockBegin { get; set; }

            #endregion

            #region *** PORTAL HELPERS ***

            public StateConfiguration TeacherToday
            {
                get
                {
                    // Reuses the ForTeacher state and swaps command, layout and loader method.
                    // SecureWith is set to null, replacing whatever the grid state carried.
                    var newstate = this.ForTeacher;
                    newstate.Command = "TEACHERTODAY";
                    newstate.LayoutCommand = "TEACHERTODAYFORM";
                    newstate.Method = MethodConfiguration.MethodInvoke(typeof(CourseJoinTeacher.App), "CurrentCoursesForPortal");
                    newstate.SecureWith = null;
                    return newstate;
                }
            }

            public StateConfiguration TeacherPast
            {
                get
                {
                    // Same pattern as TeacherToday, loading past courses through ForTeacherPast
                    // for the TEACHERPASTFORM layout.
                    var newstate = this.ForTeacher;
                    newstate.Command = "TEACHERPAST";
                    newstate.LayoutCommand = "TEACHERPASTFORM";
                    newstate.Method = MethodConfiguration.MethodInvoke(typeof(CourseJoinTeacher.App), "ForTeacherPast");
                    newstate.SecureWith = null;
                    return newstate;
                }
            }

            public StateConfiguration AssociateToday
            {
                get
                {
                    // Same pattern, loading current courses for the associate layout through
                    // CurrentCoursesForPortalForAssociate.
                    var newstate = this.ForTeacher;
                    newstate.Command = "ASSOCIATETODAY";
                    newstate.LayoutCommand = "ASSOCIATETODAYFORM";
                    newstate.Method = MethodConfiguration.MethodInvoke(typeof(CourseJoinTeacher.App), "CurrentCoursesForPortalForAssociate");
                    newstate.SecureWith = null;
                    return newstate;
                }
            }

            public StateConfiguration AssociatePast
            {
                get
                {
                    // Same pattern, loading past courses through ForAssociatePast. SecureWith is
                    // cleared as in the other portal states.
                    var newstate = this.ForTeacher;
                    newstate.Command = "ASSOCIATEPAST";
                    newstate.LayoutCommand = "ASSOCIATEPASTFORM";
                    newstate.Method = MethodConfiguration.MethodInvoke(typeof(CourseJoinTeacher.App), "ForAssociatePast");
                    newstate.SecureWith = null;
                    return newstate;
                }
            }

            public ViewLinkConfiguration LaunchGradebook
            {
                get
                {
                    var link = new ViewLinkConfiguration();
                    // Opens GradingView's MAIN command with the MAINFORMWITHBACK layout and needs
                    // a selected row.
                    link.ViewName = typeof(GradingView);
                    link.Command = "MAIN";
                    link.LayoutCommand = "MAINFORMWITHBACK";
                    link.Label = LabelConfiguration.TextAndIcon("View Gradebook", "tw-icon-advanced");
                    link.Selection = SelectionConfiguration.RequiredAndEnableOn();
                    return link;
                }
            }

            public ViewLinkConfiguration EnterGrades
            {
                get
                {
                    var link = new ViewLinkConfiguration();
                    // Also targets GradingView but with BYCOURSE and no layout command. It
                    // requires a selected row.
                    link.ViewName = typeof(GradingView);
                    link.Command = "BYCOURSE";
                    link.Label = LabelConfiguration.TextAndIcon("Enter Grades", "tw-icon-advanced");
                    link.Selection = SelectionConfiguration.RequiredAndEnableOn();
                    return link;
                }
            }


            public ViewLinkConfiguration TakeClassAttendance
            {
                get
                {
                    var link = new ViewLinkConfiguration();
                    // Runs CourseAttendanceCalendar's POPULATE for one required row, sliding in
                    // inline rather than opening a window.
                    link.ViewName = typeof(CourseAttendanceCalendar);
                    link.Command = "POPULATE";
                    link.Selection = SelectionConfiguration.IsRequired();
                    link.Label = LabelConfiguration.TextOnly("Take Attendance");
                    link.Launch = LaunchConfiguration.InlineSlide;
                    return link;
                }
            }

            public ViewLinkConfiguration TakeAllAttendance
            {
                get
                {
                    var link = new ViewLinkConfiguration();
                    // Same command as TakeClassAttendance but with no selection setting, so it is
                    // not tied to a row. It is used as a toolbar action in TeacherTodayForm.
                    link.ViewName = typeof(CourseAttendanceCalendar);
                    link.Command = "POPULATE";
                    link.Label = LabelConfiguration.Html("Take All Attendance...");
                    link.Launch = LaunchConfiguration.InlineSlide;
                    return link;
                }
            }

            public ViewLinkConfiguration EditCourse
            {
                get
                {
                    var link = new ViewLinkConfiguration();
                    // Targets the NiceView of CourseView with EDIT and EDITFORM and slides in
                    // inline. It is the double-click and toolbar action of the teacher's
                    // current-course grid.
                    link.ViewName = typeof(CourseView.NiceView);
                    link.Command = "EDIT";
                    link.LayoutCommand = "EDITFORM";
                    link.Label = LabelConfiguration.TextAndIcon("View Course", "tw-icon-edit");
                    link.Selection = SelectionConfiguration.RequiredAndEnableOn();
                    link.Launch = LaunchConfiguration.InlineSlide;
                    return link;
                }
            }

            public ViewLinkConfiguration EditCourseForAssociate
            { 
                get
                {
                    var link = new ViewLinkConfiguration();
                    // Associate variant using EDITFORASSOCIATE. Selection uses IsRequired rather
                    // than RequiredAndEnableOn.
                    link.ViewName = typeof(CourseView.NiceView);
                    link.Command = "EDITFORASSOCIATE";
                    link.LayoutCommand = "EDITFORASSOCIATEFORM";
                    link.Label = LabelConfiguration.TextAndIcon("View Course", "tw-icon-edit");
                    link.Selection = SelectionConfiguration.IsRequired();
                    link.Launch = LaunchConfiguration.InlineSlide;
                    return link;
                }
            }

            public ViewLinkConfiguration ShowCourseAssessments
            {
                get
                {
                    var link = new ViewLinkConfiguration();
                    // Icon-only link to the read-only assessment list of a course. Both past forms
                    // render it as one button per course.
                    link.ViewName = typeof(StudentAssessmentView);
                    link.Command = "COURSEASSESSMENTSREADONLY";
                    link.LayoutCommand = "COURSEASSESSMENTSREADONLYFORM";
                    link.Label = LabelConfiguration.IconOnly("tw-icon-viewnote");
                    link.Selection = SelectionConfiguration.IsRequired();
                    link.Launch = LaunchConfiguration.InlineSlide;
                    return link;
                }
            }

            public LayoutConfiguration TeacherTodayForm
            {
                get
                {
                    // Starts from the full teacher-scoped grid form and strips both toolbars. The
                    // top toolbar is rebuilt below and the bottom one stays null.
                    var form = this.ForTeacherForm;
                    form.TopToolbar = null;
                    form.BottomToolbar = null;
                    form.LayoutCommand = "TEACHERTODAYFORM";
                    // These six fields are added without a presence check. Only SystemClassID is
                    // checked first.
                    form.DataFields.Add("TakeAttendance");
                    form.DataFields.Add("TodayOccurrenceID");
                    form.DataFields.Add("IsBlock");
                    form.DataFields.Add("TermTitle");
                    form.DataFields.Add("ProgramTitles");
                    form.DataFields.Add("BlockBegin");
                    if(!form.DataFields.Contains("SystemClassID")) form.DataFields.Add("SystemClassID");

                    // The form must hold a grid, because the result of GetFirstGrid is used
                    // without a null check.
                    var grid = form.Items.GetFirstGrid();
                    grid.EmptyTemplate = "You do not have any current courses.";
                    grid.DoubleClickPropertyName = "EditCourse";
                    grid.HideCheckmarks = true;
                    // Replaces every column. The grid reads CourseTitle, not the Title field, for
                    // the course name.
                    grid.ColumnSetup = new List<GridColumnConfiguration>()
                    {
                        GridColumnConfiguration.Simple("CourseTitle", 200, "Course"),
                        GridColumnConfiguration.Simple("ProgramTitles", 200, "Program(s)"),
                        GridColumnConfiguration.Simple("TermTitle", 200, "Term"),
                        GridColumnConfiguration.Simple("BlockBegin", 75, "Block Order"),
                        GridColumnConfiguration.Simple("EditCourse", 100, "Action"),
                    };
                    form.TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("EditCourse")
                    };
                    // The gradebook column and toolbar action appear only when the
                    // PortalTeacherGradebookActive setting is true.
                    var withGradebook = ClientSettingBase<bool, PortalTeacherGradebookActive>.GetValue();
                    if (withGradebook)
                    {
                        grid.ColumnSetup.Add(GridColumnConfiguration.Simple("LaunchGradebook", 100, "View Gradebook"));
                        form.TopToolbar.Add(ToolbarItemConfiguration.Action("LaunchGradebook"));
                    }

                    var attendanceTakenFor = ClientSettingBase<string, AttendanceTakenFor>.GetValue();
                    // Attendance controls are added for any AttendanceTakenFor value other than
                    // "SCHOOLDAYONLY", including null.
                    if(attendanceTakenFor != "SCHOOLDAYONLY")
                    {
                        form.TopToolbar.Add(Common.Admin.Views.ToolbarItemConfiguration.Action("TakeAllAttendance", LabelConfiguration.TextAndIcon("Attendance All Courses", "tw-icon-calendar-check")));
                        // Index 1 puts attendance right after the course. With both settings on,
                        // the columns read: CourseTitle, TakeClassAttendance, ProgramTitles,
                        // TermTitle, BlockBegin, EditCourse, LaunchGradebook.
                        grid.ColumnSetup.InsertAt(1, GridColumnConfiguration.Simple("TakeClassAttendance", 100, "Attendance"));
                    }

                    // Clears any sort set by ForTeacherForm or AdjustGridSort, so no initial sort
                    // is applied on top of the loaded rows.
                    form.InitialSort = null;
                    // The rebuilt toolbar is passed through AddHelpIf with this layout's command,
                    // and the result replaces it.
                    form.TopToolbar = this.AddHelpIf("TEACHERTODAYFORM", form.TopToolbar);
                    return form;
                }
            }

            public LayoutConfiguration ForTeacherPastForm
            {
                get
                {
                    // A fresh form, not derived from the grid form, because past courses are shown
                    // as nested lists instead of a grid.
                    var form = new FormConfiguration();
                    form.LayoutCommand = "TEACHERPASTFORM";
                    // Only Title and Terms are requested at the top level. The nested lists read
                    // their own fields from each element.
                    form.DataFields = new List<string>() { "Title", "Terms" };
                    form.CssClass = "tw-teacher-portal-past-form-wrapper";
                    // Three nested lists: each top-level item shows its Title and a Terms list,
                    // each term shows its Title and a Courses list, and each course becomes a
                    // left-floated button labelled with its Title that runs ShowCourseAssessments.
                    form.Items = new List<LayoutFieldConfiguration>()
                    {
                        new InlineListConfiguration()
                        {
                            // The empty message is set only on the outer list. An empty Terms or
                            // Courses list shows nothing in its place.
                            EmptyTemplate = "No past courses to display.",
                            DontAttachDefaultStyles = true,
                            CssClass = "tw-teacher-portal-past-levels",
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("<h3>{{Title}}</h3>"),
                                new InlineListConfiguration()
                                {
                                    DontAttachDefaultStyles = true,
                                    PropertyName = "Terms",
                                    CssClass = "tw-teacher-portal-past-terms",
                                    Items = new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.TemplateField("<h5>{{Title}}</h5>"),
                                        new InlineListConfiguration()
                                        {
                                            DontAttachDefaultStyles = true,
                                            PropertyName = "Courses",
                                            ListItemStyles = new Dictionary<string, string>()
                                            {
                                                {"float", "left" },
                                                {"margin", "5px" }
                                            },
                                            CssClass = "tw-teacher-portal-past-courses",
                                            Items = new List<LayoutFieldConfiguration>()
                                            {
                                                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                                                {
                                                    FieldConfiguration.Button("ShowCourseAssessments", LabelConfiguration.TextAndIcon("{{Title}}", "tw-icon-edit")).WithCssClass("tw-program"),
                                                }).WithCssClass("tw-teacher-portal-past-course-assessment-button")
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    };
                    return form;
                }
            }

            public LayoutConfiguration AssociateTodayForm
            {
                get
                {
                    // Starts from the teacher-scoped grid form, clears both toolbars and does not
                    // rebuild them.
                    var form = this.ForTeacherForm;
                    form.TopToolbar = null;
                    form.BottomToolbar = null;
                    form.LayoutCommand = "ASSOCIATETODAYFORM";
                    // CourseTitle is swapped for Title in the data fields, and the grid is then
                    // shown and sorted by Title ascending.
                    form.DataFields.Remove("CourseTitle");
                    form.DataFields.Add("Title");
                    form.DataFields.Add("TakeAttendance");
                    form.DataFields.Add("TodayOccurrenceID");
                    form.DataFields.Add("IsBlock");
                    form.DataFields.Add("ProgramTitles");
                    if(!form.DataFields.Contains("SystemClassID")) form.DataFields.Add("SystemClassID");

                    form.InitialSort = new SortBy() { Direction = SortDirection.Ascending, PropertyName = "Title" };
                    var grid = form.Items.GetFirstGrid();
                    grid.EmptyTemplate = "You do not have any current courses.";
                    grid.DoubleClickPropertyName = "EditCourseForAssociate";
                    // Replaces every column with course, program and the associate edit action.
                    grid.ColumnSetup = new List<GridColumnConfiguration>()
                    {
                        GridColumnConfiguration.Simple("Title", 200, "Course"),
                        GridColumnConfiguration.Simple("ProgramTitles", 200, "Program"),
                        GridColumnConfiguration.Simple("EditCourseForAssociate", 100, "Action"),
                    };
                    var attendanceTakenFor = ClientSettingBase<string, AttendanceTakenFor>.GetValue();
                    // As in TeacherTodayForm, the attendance column is added unless the setting
                    // equals "SCHOOLDAYONLY". No all-courses toolbar action is added here.
                    if(attendanceTakenFor != "SCHOOLDAYONLY")
                    {
                        // The data-aware change replaces the attendance cell with a small "no
                        // attendance today" note when the row's TakeAttendance compares equal to
                        // "false".
                        grid.ColumnSetup.InsertAt(1, GridColumnConfiguration.Simple("TakeClassAttendance", 100, "Attendance").WithDataAwareChanges(new DataAwareChangeConfiguration() { PropertyName = "TakeAttendance", Type = DataAwareChangeTypeEnum.Equals, Value = (object)"false", ReplaceWithTemplate = "<small>no attendance today</small>" }));
                    }
                    return form;
                }
            }

            public LayoutConfiguration ForAssociatePastForm
            {
                get
                {
                    // Same nested Title, Terms and Courses structure as ForTeacherPastForm. Only
                    // the layout command differs, tying it to the AssociatePast state.
                    var form = new FormConfiguration();
                    form.LayoutCommand = "ASSOCIATEPASTFORM";
                    form.DataFields = new List<string>() { "Title", "Terms" };
                    form.CssClass = "tw-teacher-portal-past-form-wrapper";
                    form.Items = new List<LayoutFieldConfiguration>()
                    {
                        new InlineListConfiguration()
                        {
                            EmptyTemplate = "No past courses to display.",
                            DontAttachDefaultStyles = true,
                            CssClass = "tw-teacher-portal-past-levels",
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("<h3>{{Title}}</h3>"),
                                new InlineListConfiguration()
                                {
                                    DontAttachDefaultStyles = true,
                                    PropertyName = "Terms",
                                    CssClass = "tw-teacher-portal-past-terms",
                                    Items = new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.TemplateField("<h5>{{Title}}</h5>"),
                                        new InlineListConfiguration()
                                        {
                                            DontAttachDefaultStyles = true,
                                            PropertyName = "Courses",
                                            ListItemStyles = new Dictionary<string, string>()
                                            {
                                                {"float", "left" },
                                                {"margin", "5px" }
                                            },
                                            CssClass = "tw-teacher-portal-past-courses",
                                            Items = new List<LayoutFieldConfiguration>()
                                            {
                                                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                                                {
                                                    FieldConfiguration.Button("ShowCourseAssessments", LabelConfiguration.TextAndIcon("{{Title}}", "tw-icon-edit")).WithCssClass("tw-program"),
                                                }).WithCssClass("tw-teacher-portal-past-course-assessment-button")
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    };
                    return form;
                }
            }

            #endregion

            #region *** OVERRIDES ***
            #endregion

            #region *** GRID ***
            #endregion

            #region *** NEW ***
            #endregion

            #region *** EDIT ***
            #endregion

            #region *** DELETE ***
            #endregion

            #region *** SIGNAL ***
            #endregion

            #region *** IMPORTANT ***
            #endregion

        }


        #endregion

    }
}
