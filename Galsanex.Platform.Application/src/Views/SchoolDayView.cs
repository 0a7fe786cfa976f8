/*
 * Defines the admin CRUD view for school-day records, each tied to a parent object by a ParentID
 * plus a ParentSystemClassID type code. Base Grid, New, Edit and Delete configurations are
 * reshaped into named variants, each state paired with a form through a shared LayoutCommand
 * string, for listing by school day type and by parent. Computed row fields (EditorViewType,
 * MapParentIDToOnEdit, EditParentCommand) go out with grid rows so EditParentDynamic can open
 * whichever parent editor a row belongs to. The nested ParentFinderView attaches a school day to a
 * picked parent, and the nested NiceView serves a join-style view whose grid reads composites
 * through SchoolDay.App.SearchComposites.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Net.Mail;

using Galsanex.Common;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Views
{
	public class SchoolDayView : CrudViewBaseSimple<SchoolDay, SchoolDay.Full, SchoolDay.App, tw_SchoolDay, Guid>
	{
		/// <summary>
		/// Searchable text field; ChangeForParentForm adds it to the layout's data fields. NiceView
		/// declares its own SearchDate without these attributes.
		/// </summary>
		[DataField]
		[Searchable]
		public string SearchDate { get; set; }

        
        // List View Customization
        //----------------------------------------
        public ActionConfiguration ReconcileForParent
        {
            get
            {
                // The method is looked up by the string "ReconcileDaysFor" on SchoolDay.App, so
                // renaming that method breaks this action at run time, not at compile time.
                // ChangeForParentForm puts this action first on the toolbar.
                return new ActionConfiguration()
                {
                    Command = "RECONCILEFORPARENT",
                    Method = MethodConfiguration.MethodInvoke(typeof(SchoolDay.App), "ReconcileDaysFor"),
                    Label = LabelConfiguration.TextAndIcon("Create All School Days", "tw-icon-calendar"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(SchoolDay) },
                    Mask = "Creating all school days, please wait..."
                };
            }
        }

        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // Sets Date descending on the layout itself, which differs from GridInitialSort
            // (ParentSystemClassID ascending).
            layout.InitialSort = new SortBy() { PropertyName = "Date", Direction = SortDirection.Descending };
            layout.CssClass = "tw-school-days-grid-wrapper";

            // GetValue is read twice; when the current super term setting has no value, an empty
            // string is passed as the picklist's last argument, otherwise the Guid's string form.
            string superTermStr = ClientSettingBase<Guid?, CurrentSuperTerm>.GetValue().HasValue
                ? ClientSettingBase<Guid?, CurrentSuperTerm>.GetValue().ToString()
                : "";

            // The picklist binds to ParentID with SuperTerm choices, so the filter value is
            // compared against each row's parent id.
            layout.TopToolbar.Add(
                ToolbarItemConfiguration.Picklist(
                    typeof(SuperTerm.SuperTermPickList),
                    "ParentID",
                    PrimitiveType.Guid,
                    "By Academic Year",
                    100,
                    true, 
                    false,
                    false,
                    false,
                    superTermStr
                    ));

            layout.TopToolbar.Add(
                ToolbarItemConfiguration.Picklist(
                    typeof(SchoolDayType.SchoolDayTypePickList),
                    "SchoolDayTypeID",
                    PrimitiveType.Guid,
                    "By School Day Type",
                    100,
                    true
                    ));

            // Only the first grid in the layout is touched; the ParentSystemClassTitle column that
            // GridColumns defines at width 100 is dropped here.
            var grid = layout.Items.GetFirstGrid();
            grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");

            return layout;
        }

        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // The Attendance tab appears only when this setting is neither null, empty, nor
            // "COURSEONLY"; the Modifiable tab is added in every case.
            string attendanceTakenFor = ClientSettingBase<string, AttendanceTakenFor>.GetValue();

            var tabItems = new List<LayoutFieldConfiguration>();
            if (attendanceTakenFor != "COURSEONLY" && !string.IsNullOrEmpty(attendanceTakenFor))
                tabItems.Add(SubviewConfiguration.Simple("Attendance", typeof(AttendanceView), "FORSCHOOLDAYLIST"));
            tabItems.Add(GetModifiableTab("SchoolDayID"));

            // Assigning a new list discards any items already on the incoming layout, so only
            // these fields and tabs remain.
            layout.Items = new List<LayoutFieldConfiguration>()
            {
                new Fast.Horizontal(new Fast.Fields.Horizontal() {
                    FieldConfiguration.TextBox("Date").WithTemplate("{{date Date \"m/d/Y\"}}"),
                    FieldConfiguration.Auto("SchoolDayTypeID")
                }),
                FieldConfiguration.Auto("Note"),
                new TabConfiguration() { Items = tabItems }
            };

            return layout;
        }

        /// <summary>
        /// Always returns a fresh non-null list, so EditFormFields, which tries this first with ??,
        /// never falls back to AdjustNewFormItems(NewFormFields).
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {               
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("Date"),
                        FieldConfiguration.Auto("SchoolDayTypeID")
                    }),
                    FieldConfiguration.Auto("Note")
                };
            }
        }
        
        /// <summary>
        /// Adds SearchDate to the posted data fields, puts ReconcileForParent at the front of the
        /// toolbar and relabels the EditSchoolDay button.
        /// </summary>
        public LayoutConfiguration ChangeForParentForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("SearchDate");

            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ReconcileForParent"));
            layout.TopToolbar.ChangeBy("EditSchoolDay", x => x.WithLabel(LabelConfiguration.TextAndIcon("Edit Day", "tw-icon-calendar-check")));
            return layout;
        }

		/// <summary>
		/// Computed from a throwaway SchoolDay instance; the empty setter ignores incoming values.
		/// NewFormAdditionalDataFields and the Attendance subview mapping both rely on it.
		/// </summary>
		[DataField]
		public int SystemClassID { get { return new SchoolDay().GetSystemClassId(); } set { } }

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
		/// Resolved per row from the transform object's ParentSystemClassID; EditParentDynamic
		/// reads it as the view to open.
		/// </summary>
		[DataField]
		public Type EditorViewType { get { return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID")); } set { } }

		/// <summary>
		/// Constant command read by EditParentDynamic through GetCommandFromPropertyName, so the
		/// parent's editor opens in its EDIT state.
		/// </summary>
		[DataField]
		public string EditParentCommand { get { return "EDIT"; } }

		/// <summary>
		/// Gives the name of the parent type's first primary key, so EditParentDynamic can send
		/// ParentID under the key name the parent editor expects. Returns null when the row has no
		/// ParentSystemClassID, the class id maps to no type, the type is not an
		/// IGalsanexLinqObject, or it has no key names.
		/// </summary>
		[DataField]
		public string MapParentIDToOnEdit
		{
			get
			{
				var parentSystemClassID = GetFromTransformObject<int?>("ParentSystemClassID");
				if (parentSystemClassID.HasValue)
				{
					var parentType = SystemClass.App.GetType(parentSystemClassID.Value);
					if (parentType != null)
					{
						// Activator.CreateInstance needs a public parameterless constructor and
						// throws without one; "as" gives null for types that don't implement
						// IGalsanexLinqObject.
						var obj = Activator.CreateInstance(parentType) as IGalsanexLinqObject;
						if (obj != null)
						{
							var names = obj.PrimaryKeyNames;
							// Example: a parent type whose PrimaryKeyNames is {"XID", "YID"}
							// yields "XID"; an empty array falls through to null.
							if (names.Length > 0)
								return names[0];
						}
					}
				}

				return null;
			}
			set { }
		}

		#region DataFields
		/// <summary>
		/// Primary key; NewValue fills a fresh Guid on new records, and the field is hidden and
		/// disabled in forms.
		/// </summary>
		[Galsanex.Common.Lib.Application.PrimaryKey]
		[NewValue(NewValue.SpecialValue.Guid)]
		[IsRequired]
		[NiceName("School Day")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid SchoolDayID { get; set; }

		/// <summary>
		/// ParentID and ParentSystemClassID together name the parent: its id and its type code.
		/// Both are required.
		/// </summary>
		[IsRequired]
		[NiceName("Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid ParentID { get; set; }

		[IsRequired]
		[NiceName("Type of Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual int ParentSystemClassID { get; set; }

		/// <summary>
		/// Stored as a string rather than a DateTime, with ManagedDate and a date-only display
		/// attribute controlling how it is shown and handled.
		/// </summary>
		[IsRequired]
		[NiceName("Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display=Galsanex.Common.Lib.DatetimeDisplayEnum.Date)]
		[Galsanex.Common.Lib.Application.ManagedDate]
		[Searchable]
		public virtual string Date { get; set; }

		/// <summary>
		/// Picked from SchoolDayTypePickList in lookup mode; the ForeignKey attribute supplies
		/// SchoolDayTypeTitle from SchoolDayType.Title, and new records take the lookup's default.
		/// </summary>
		[Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.LookupDefaultValue)]
		[PicklistField(PicklistName = typeof(SchoolDayType.SchoolDayTypePickList), Mode=PicklistMode.LookupField)]
		[ForeignKey(typeof(SchoolDayType), "Title", "SchoolDayTypeTitle", "School Day Type")]
		[IsRequired]
		[NiceName("School Day Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid SchoolDayTypeID { get; set; }

		[NiceName("Note")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual string Note { get; set; }

		/// <summary>
		/// Created and Modified start as the current time on new records and are disabled in forms;
		/// EditFormAdditionalDataFields makes sure they and their By fields are posted on edit.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display=Galsanex.Common.Lib.DatetimeDisplayEnum.Date)]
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
		[DatetimeDisplay(Display=Galsanex.Common.Lib.DatetimeDisplayEnum.Date)]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }
		#endregion DataFields

        /// <summary>
        /// Builds the operating-type list starting with SchoolDay and adds any types TraitHelper
        /// reports; a null result leaves SchoolDay as the only entry.
        /// </summary>
        public Galsanex.Common.Admin.Views.StateConfiguration ChangeForSchoolDay(StateConfiguration state)
        {
            var operatingTypes = new List<Type>() { typeof(SchoolDay) };
            var operatingOnTypes = TraitHelper.GetOperatingOnTypesFor<SchoolDay>();
            if (operatingOnTypes != null)
                foreach (var type in operatingOnTypes)
                    operatingTypes.AddTo(type);

            state.OperatingOnTypes = operatingTypes;
            return state;
        }

        /// <summary>
        /// Adds the Add Existing finder at the front, drops New, and swaps the EditForSchoolDayForm
        /// toolbar entry for EditParentDynamic.
        /// </summary>
        public LayoutConfiguration ChangeForSchoolDayForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForSchoolDayForm", "EditParentDynamic");
            return layout;
        }

        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                // The view to open comes from each row's ViewName property; when that window
                // returns, every return parameter ("*") is passed to SaveParentFinderNew.
                return new ViewLinkConfiguration()
                {
                    Command = "NEW",
                    GetViewNameFromPropertyName = "ViewName",
                    Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window.WithReturnAction(
                        new ReturnActionConfiguration()
                        {
                            ActionPropertyName = "SaveParentFinderNew",
                            ReturnParameters = new List<string>() { "*" }
                        }
                    )
                };
            }
        }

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
                        // Accepts either casing of the class id key, taking the first non-null
                        // one.
                        var type = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
                        var id = p.GetValueOr<Guid?>("PrimaryKeyID", null);

                        // A missing type or PrimaryKeyID returns success without saving anything.
                        if (!type.HasValue)
                            return ValidationResult.Successful;
                        if (!id.HasValue)
                            return ValidationResult.Successful;


                        // Builds a SchoolDay from the returned parameters and makes the newly
                        // created item its parent before saving.
                        var schoolDay = SchoolDay.App.New(p);
                        schoolDay.ParentID = id.Value;
                        schoolDay.ParentSystemClassID = type.Value;
                        return SchoolDay.App.Update(schoolDay);
                    })
                };
            }
        }

        public ViewLinkConfiguration ParentFinder
        {
            get
            {
    	        // Opens the nested ParentFinderView in a window; its OnSelect performs the save.
    	        return new ViewLinkConfiguration()
                {
                    ViewName = typeof(ParentFinderView),
                    Command = "FIND",
                    Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap("SchoolDayID", "ParentID")
                };
            }
        }
		#region SchoolDayType Relationship

		/// <summary>
		/// Filled from SchoolDayType.Title by the ForeignKey attribute on SchoolDayTypeID.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("School Day Type")]
		public string SchoolDayTypeTitle { get; set; }

		public virtual StateConfiguration ForSchoolDayType
		{
			get
			{
				// Lists school days through SchoolDay.App.GetBySchoolDayTypeID; the LayoutCommand
				// matches the one ForSchoolDayTypeForm sets, which pairs the two.
				var state = RunAdjustment(Grid);
				state.Command = "FORSCHOOLDAYTYPE";
				state.LayoutCommand = "FORSCHOOLDAYTYPEFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(SchoolDay.App), "GetBySchoolDayTypeID");
				
				state.OperatingOnTypeMatchPropertyName = "SchoolDayTypeID";

				return state;
			}
		}
		public virtual LayoutConfiguration ForSchoolDayTypeForm
		{
			get
			{
				var layout = RunAdjustment(GridForm);

				layout.LayoutCommand = "FORSCHOOLDAYTYPEFORM";
				// Only GridConfiguration items are changed: the type title column is hidden,
				// Delete in the context menu becomes DeleteForSchoolDayType titled Remove, and
				// double-click opens the parent's editor.
				layout.Items.ChangeBy(
					a => a is GridConfiguration,
					a =>
					{
						var grid = a as GridConfiguration;
						grid.ColumnSetup.RemoveBy("SchoolDayTypeTitle");
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => 
						{ 
							x.PropertyName = "DeleteForSchoolDayType";
							x.Title = "Remove";
							return x;
						});

						grid.DoubleClickPropertyName = "EditParentDynamic";

						return grid;
					}
				);

				// A sort already present on the layout is kept; AdjustGridSort runs only when none
				// is set.
				if (layout.InitialSort == null)
					AdjustGridSort(layout);

				// Keeps the toolbar's Delete in step with the context menu change above.
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForSchoolDayType");

				layout.Label = LabelConfiguration.TextOnly("School Days");
				
				if (layout.BottomToolbar != null)
					layout.BottomToolbar.RemoveBy("Tree");

				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		[TemplateField]
		public string NewForSchoolDayTypeTemplate
		{
			get
			{
				return @"<div class='tw-info-header'>Add School Day to School Day Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForSchoolDayType
		{
			get
			{
				// Paired with NewForSchoolDayTypeForm through the NEWFORSCHOOLDAYTYPEFORM layout
				// command.
				var state = RunAdjustment(New);
				state.Command = "NEWFORSCHOOLDAYTYPE";
				state.LayoutCommand = "NEWFORSCHOOLDAYTYPEFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return state;
			}
		}
		public virtual LayoutConfiguration NewForSchoolDayTypeForm
		{
			get
			{
				var layout = RunAdjustment(NewForm);
				var JoinMap = new ParameterMap(
						"SchoolDayTitle", //from joinTitlePropertyName
						"SchoolDayTitle" //to joinTitlePropertyName
					);

				layout.LayoutCommand = "NEWFORSCHOOLDAYTYPEFORM";
				// Removes the SchoolDayTypeID field and puts the header template first, then wraps
				// any SchoolDayID field in a stacked field set.
				layout.Items.RemoveBy("SchoolDayTypeID");
				layout.Label.Text = "Add School Day to School Day Type";
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForSchoolDayTypeTemplate"));
				layout.Items.ReplaceBy
				(
					x => x.PropertyName == "SchoolDayID",
					new FieldSetConfiguration()
					{
					  	Label = LabelConfiguration.TextOnly("Find an existing School Day or create a new one..."),
					  	Layout = FieldSetLayout.Stacked,
					  	Items = new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration.Auto("SchoolDayID").WithSize(SizeConfiguration.Anchor95),
						}
					}
				);
				// The save button becomes SaveNewAndNew and Enter is bound to it, so each save
				// leaves the form ready for another entry.
				layout.TopToolbar.ChangePropertyName(
					"SaveNewAndContinue",
					"SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		public virtual StateConfiguration EditForSchoolDayType
		{
			get
			{
				var state = RunAdjustment(Edit);
				state.Command = "EDITFORSCHOOLDAYTYPE";
				state.LayoutCommand = "EDITFORSCHOOLDAYTYPEFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return state;
			}
		}
		public virtual LayoutConfiguration EditForSchoolDayTypeForm
		{
			get
			{
				var layout = RunAdjustment(EditForm);
				layout.LayoutCommand = "EDITFORSCHOOLDAYTYPEFORM";
				// Same edit form minus the SchoolDayTypeID field, with focus on the first
				// focusable field.
				layout.Items.RemoveBy("SchoolDayTypeID");
				MarkFirstFocusField(layout.Items);
				return layout;
			}
		}

		public virtual ActionConfiguration DeleteForSchoolDayType
		{
			get
			{
				// Delete variant with its own command, relabelled Remove.
				var action = RunAdjustment(Delete);
				action.Command = "DELETEFORSCHOOLDAYTYPE";
				action.Label.Text = "Remove";
				return action;
			}
		}

		#endregion

		#region Parent Relationship
		public virtual StateConfiguration ForParent
		{
			get
			{
				// Unlike the school-day-type variant, this starts from Grid directly and lists
				// rows through SchoolDay.App.GetByParentID.
				var state = Grid;
				state.Command = "FORPARENT";
				state.LayoutCommand = "FORPARENTFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(SchoolDay.App), "GetByParentID");
				return state;
			}
		}
		public virtual LayoutConfiguration ForParentForm
		{
			get
			{
				var layout = GridForm;
				layout.LayoutCommand = "FORPARENTFORM";
				layout.Items.ChangeBy(
					a => a is GridConfiguration,
					a =>
					{
						// Parent columns are hidden here; double-click opens EditSchoolDay, and
						// the context menu gets an Edit School Day entry after Edit while Edit
						// itself is retitled as editing the relationship.
						var grid = a as GridConfiguration;
						grid.ColumnSetup.RemoveBy("ParentID");
						grid.ColumnSetup.RemoveBy("ParentTitle");
						grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");
						grid.DoubleClickPropertyName = "EditSchoolDay";
						// sets context menu
						grid.ContextMenu.InsertAfter(
							x => x.PropertyName == "Edit",
							new ContextMenuConfiguration()
							{
								PropertyName = "EditSchoolDay",
								Title = "Edit School Day"
							}
						);
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
						{
							x.Title = "Edit Relationship to School Day";
							return x;
						});
						return grid;
					}
				);

				// Applied unconditionally here, unlike ForSchoolDayTypeForm.
				AdjustGridSort(layout);

				var tempDataFields = layout.DataFields;
				tempDataFields.Remove("ParentID");
				tempDataFields.Remove("ParentTitle");
				tempDataFields.Remove("ParentSystemClassTitle");

				// Must run before Edit is renamed below, because InsertBefore finds its position
				// by the "Edit" property name.
				layout.TopToolbar.InsertBefore(
					x => x.PropertyName == "Edit",
					ToolbarItemConfiguration.Action("EditSchoolDay")
				);

				layout.TopToolbar.ChangePropertyName("Edit", "EditForParent");
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
				// NewForParent goes first and EditParentDynamic is removed, since rows here
				// already belong to the shown parent.
				layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
				layout.TopToolbar.RemoveBy("EditParentDynamic");

				layout.Label = LabelConfiguration.TextOnly("School Days");

				
				// Runs after all insertions, renames and removals so it sees the final toolbar.
				layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);

				if (layout.BottomToolbar != null)
					layout.BottomToolbar.RemoveBy("Tree");

				return layout;
			}
		}

		public virtual StateConfiguration NewForParent
		{
			get
			{
				// Paired with NewForParentForm through the NEWFORPARENTFORM layout command.
				var state = New;
				state.Command = "NEWFORPARENT";
				state.LayoutCommand = "NEWFORPARENTFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return state;
			}
		}
		public virtual LayoutConfiguration NewForParentForm
		{
			get
			{
				var layout = NewForm;
				var JoinMap = new ParameterMap(
						"SchoolDayTitle", //from joinTitlePropertyName
						"SchoolDayTitle" //to joinTitlePropertyName
					);

				layout.LayoutCommand = "NEWFORPARENTFORM";

				// The parent fields are removed from the form; any SchoolDayID field is wrapped in
				// a stacked field set and focus goes to SchoolDayID by name.
				layout.Items.RemoveBy("ParentID");
				layout.Items.RemoveBy("ParentSystemClassID");
				layout.Items.ReplaceBy
				(
					x => x.PropertyName == "SchoolDayID",
					new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing School Day or create a new one..."),
						Layout = FieldSetLayout.Stacked,
						Items = new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration.Auto("SchoolDayID").WithSize(SizeConfiguration.Anchor95),
						}
					}
				);

				layout.FocusPropertyName = "SchoolDayID";

				return layout;
			}
		}

		public virtual StateConfiguration EditForParent
		{
			get
			{
				var state = Edit;
				state.Command = "EDITFORPARENT";
				state.LayoutCommand = "EDITFORPARENTFORM";
				state.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
				return state;
			}
		}
		public virtual LayoutConfiguration EditForParentForm
		{
			get
			{
				// Same edit form minus the two parent fields, focusing the first focusable field.
				var layout = EditForm;
				layout.LayoutCommand = "EDITFORPARENTFORM";
				layout.Items.RemoveBy("ParentID");
				layout.Items.RemoveBy("ParentSystemClassID");

				MarkFirstFocusField(layout.Items);
				return layout;
			}
		}

		/// <summary>
		/// Icon-only label that ForParentForm's relationship edit shares via EditForParent.
		/// </summary>
		public override LabelConfiguration EditButtonLabel
		{
			get { return LabelConfiguration.IconOnly("tw-icon-edit-relation"); }
		}

		public virtual ViewLinkConfiguration EditSchoolDay
		{
			get
			{
				// Opens this same view in EDIT in a window, enabled only when a row is selected.
				return new ViewLinkConfiguration()
				{
					ViewName = typeof(SchoolDayView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit School Day", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}

		public virtual ViewLinkConfiguration NewSchoolDay
		{
			get
			{
				// Ignores all parameters ("*"), so the new form opens without values from the
				// current context.
				return new ViewLinkConfiguration()
				{
					ViewName = typeof(SchoolDayView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New SchoolDay", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string>() { "*" }
				};
			}
		}

		public ActionConfiguration DeleteForParent
		{
			get
			{
				// Clears the label text, leaving whatever icon the base Delete carries.
				var action = Delete;
				action.Command = "DELETEFORPARENT";
				action.Label.Text = null;
				return action;
			}
		}

		#endregion

		#region Grid
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// Width 0 entries such as EditorViewType, MapParentIDToOnEdit and
				// EditParentCommand put per-row values into the grid that EditParentDynamic reads.
				return new FastColumnList()
				{
					{"SchoolDayID", 0},
					{"ParentID", 0},
					{"ParentTitle", 200},			
					{"EditorViewType", 0},
					{"MapParentIDToOnEdit", 0},
					{"EditParentCommand", 0},
					{"ParentSystemClassID", 0},
					{"ParentSystemClassTitle", 100},
					{"Date", 120},
					{"SchoolDayTypeTitle", 120},
                    {"SchoolDayTypeID", 0},
					{"Note", 120}
				};
			}
		}

		public override string GridLabelText
		{
			get { return "School Days"; }
		}

		public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
		{
			get
			{
    			return new SortBy()
                {
                    PropertyName = "ParentSystemClassID",
                    Direction = SortDirection.Ascending
                };
			}
		}

		/// <summary>
		/// New is removed from the general grid; records are created through the parent-specific
		/// paths such as NewForParent and ParentFinderNew.
		/// </summary>
		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			var toolbar = base.GridTopToolbar();
			toolbar.RemoveBy("New").Cleanup();

			return toolbar;
		}
		#endregion

		#region Edit
        public StateConfiguration EditParentDynamic
        {
            get
            {
                // The target view, command and key name all come from the selected row. Example:
                // EditorViewType gives the parent's editor, EditParentCommand gives "EDIT", and if
                // MapParentIDToOnEdit is "XID" the row's ParentID is sent as XID.
                var state = Edit;
                state.Command = "EDITPARENTDYNAMIC";
                state.GetViewNameFromPropertyName = "EditorViewType";
                state.GetViewNameParameterMap = new ParameterMap ("ParentID", "MapParentIDToOnEdit");
                state.GetCommandFromPropertyName = "EditParentCommand";
                state.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return state;
            }
        }

		public override string EditFormTitle
		{
			get { return "Edit School Day"; }
		}
		
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// The list is built fresh on each call, so adding the tab below never alters a
				// later call's result.
				var list = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

				list.RemoveBy("ParentID");
				list.RemoveBy("ParentSystemClassID");
                
				list.Add(
					new TabConfiguration()
					{
						Size = SizeConfiguration.Anchor95AndHeight(400),
						Items = new List<LayoutFieldConfiguration>()
						{
							SubviewConfiguration.SimpleAsFit("Attendance", typeof(AttendanceView), "FORPARENTLIST").WithMap(
                                        new string[] { "SchoolDayID", "ParentID", "SystemClassID", "ParentSystemClassID"}),
							GetModifiableTab("SchoolDayID")
						}
					}
				);

				return list;
			}
		}
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
                // Appends only names not already present, so the list has no duplicates: the 3
                // new-form names plus 9 added here make 12 entries.
                var base_array = NewFormAdditionalDataFields;
                var datafields_list = base_array.ToList();

                if (!datafields_list.Contains("Created"))
                    datafields_list.Add("Created");
                if (!datafields_list.Contains("CreatedBy"))
                    datafields_list.Add("CreatedBy");
                if (!datafields_list.Contains("Modified"))
                    datafields_list.Add("Modified");
                if (!datafields_list.Contains("ModifiedBy"))
                    datafields_list.Add("ModifiedBy");
                if (!datafields_list.Contains("ParentID"))
                    datafields_list.Add("ParentID");
                if (!datafields_list.Contains("ParentSystemClassID"))
                    datafields_list.Add("ParentSystemClassID");
                if (!datafields_list.Contains("ParentTitle"))
                    datafields_list.Add("ParentTitle");
                if (!datafields_list.Contains("ParentSystemClassTitle"))
                    datafields_list.Add("ParentSystemClassTitle");
                if (!datafields_list.Contains("SchoolDayTypeTitle"))
                    datafields_list.Add("SchoolDayTypeTitle");
           
                base_array = datafields_list.ToArray();

                return base_array;
            }
		}
		#endregion

		#region New

		public override string NewFormTitle
		{
			get { return "Add School Day"; }
		}

		/// <summary>
		/// The new form includes ParentID and ParentSystemClassID, which the edit and
		/// parent-specific forms remove.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.Auto("ParentID"),
					FieldConfiguration.Auto("ParentSystemClassID"),
					FieldConfiguration.Auto("Date"),
					FieldConfiguration.Auto("SchoolDayTypeID"),
					FieldConfiguration.Auto("Note")
				};
			}
		}

		public override string[] NewFormAdditionalDataFields
		{
			get 
			{ 
                return new string[]{ 
					"SchoolDayID",
					"ParentView",
					"SystemClassID"
				};
			}
		}
		#endregion

        public class ParentFinderView : Galsanex.Platform.Application.Views.ParentFinderView<Application.SchoolDay, Galsanex.Platform.Application.SchoolDay>
        {
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                // Builds a SchoolDay from the request parameters, attaches the selected parent,
                // takes SchoolDayID from PrimaryKeyID (Guid.Empty when absent) and saves through
                // Update.
                var item = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<SchoolDay, tw_SchoolDay, SchoolDay.Full, SchoolDay.App>.New(Parameters);
                item.ParentID = ParentID;
                item.ParentSystemClassID = ParentSystemClassID;
                item.SchoolDayID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);

                return Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<SchoolDay, tw_SchoolDay, SchoolDay.Full, Guid, SchoolDay.App>.Update(item);
            }

            public override List<Type> OperatingOnTypes
            {
                get { return new List<Type>() { typeof(Galsanex.Platform.Application.SchoolDay) }; }
            }

            public class CreateByPickList : Galsanex.Platform.Application.CreateByPickListBase
            {
                /// <summary>
                /// Points the pick-list creation base at SchoolDay.
                /// </summary>
                public override Type TargetType
                {
                    get { return typeof(SchoolDay); }
                }
            }
        }

		#region NICE SchoolDayViewNiceView
		
        /// <summary>
        /// Join-style view over SchoolDay; the data fields below mirror the outer view's, and the
        /// plain properties after them carry no DataField attribute.
        /// </summary>
        public class NiceView : NiceOpenJoinCrudViewBase<SchoolDay, SchoolDay.Full, SchoolDay.App, tw_SchoolDay, Guid, SchoolDay, SchoolDay.Composite, Guid, NiceView>
        {
			#region DataFields
			[Galsanex.Common.Lib.Application.PrimaryKey]
			[NewValue(NewValue.SpecialValue.Guid)]
			[IsRequired]
			[NiceName("School Day")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Hidden]
			[Disabled]
			public virtual Guid SchoolDayID { get; set; }

			[IsRequired]
			[NiceName("Date")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[DatetimeDisplay(Display=Galsanex.Common.Lib.DatetimeDisplayEnum.Date)]
			[Galsanex.Common.Lib.Application.ManagedDate]
			[Searchable]
			public virtual string Date { get; set; }

			[Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.LookupDefaultValue)]
			[PicklistField(PicklistName = typeof(SchoolDayType.SchoolDayTypePickList), Mode=PicklistMode.LookupField)]
			[ForeignKey(typeof(SchoolDayType), "Title", "SchoolDayTypeTitle", "School Day Type")]
			[IsRequired]
			[NiceName("School Day Type")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual Guid SchoolDayTypeID { get; set; }

			[NiceName("Note")]
			[DataField]
			[DoNotEncode]
			[Searchable]
			public virtual string Note { get; set; }

			[IsRequired]
			[NiceName("Created")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			[DatetimeDisplay(Display=Galsanex.Common.Lib.DatetimeDisplayEnum.Date)]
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
			[DatetimeDisplay(Display=Galsanex.Common.Lib.DatetimeDisplayEnum.Date)]
			[NewValue(NewValue.SpecialValue.Now)]
			public virtual DateTime Modified { get; set; }

			[NiceName("Modified By")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual Guid? ModifiedBy { get; set; }
			
		
			[DataField]
			[NiceName("School Day Type")]
			public string SchoolDayTypeTitle { get; set; }
			
			[DataField]
			[NiceName("Parent")]
			public string ParentTitle { get; set; }			
			
		
			public bool TakeDailyAttendance {get; set; }
			public bool TakeClassAttendance { get; set; }
			public int AttendanceCount { get; set; }
			public string SearchDate {get; set;}
			public bool DayOff { get; set; }

			#endregion DataFields
			
			#region grid
			
			#region defaults
			public override Galsanex.Common.Admin.Views.StateConfiguration Grid
			{
				get
				{
					// Extends the base grid's operating types with SchoolDay.
					var state = base.Grid;
		            state.OperatingOnTypes.Add(typeof(SchoolDay));
					return state;
				}
			}

			public override MethodConfiguration GridMethodConfiguration {
				get {
					// Unless OverrideGridMethodConfiguration is set, reflection picks the
					// SearchComposites overload taking (Guid, QueryModifier); GetMethod yields
					// null if no overload has exactly that signature.
					return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(
                                            typeof(SchoolDay.App).GetMethod(
                                                "SearchComposites", 
                                                new Type[]{ 
                                                    typeof(Guid), 
                                                    typeof(QueryModifier)
                                                }
                                            )); }
			}
		
			#endregion	
			#endregion grid
			
			 #region view/controller properties

			/// <summary>
			/// These overrides have empty setters, so assignments are ignored and the fixed values
			/// always apply.
			/// </summary>
			public override Type MainViewType 
			{
				get
				{
					return typeof(SchoolDayView);
				}

				set
				{
				}
			}

			public override Type JoinConcernViewType
			{
				get
				{
					return typeof(SchoolDayView);
				}
				set
				{
				}
			}

			public override string JoinConcernTitlePropertyName
			{
				get
				{
					return "SchoolDayTitle";
				}
				set
				{
				}
			}

			public override string QuickAddEmptyStringErrorMessage
			{
				get
				{
					return "Please provide a School Day!";
				}
				set
				{
				}
			}

			public override string QuickSaveMask
			{
				get
				{
					return "Saving School Day";
				}
				set
				{
				}
			}

			public override string AddLinkText
			{
				get
				{
					return "[+] Add School Day...";
				}
				set
				{
				}
			}

			#region Method Overrides
			/// <summary>
			/// The join operations are bound by method group to SchoolDay.App's New, Update,
			/// NewComposite and UpdateComposite; the setters discard assigned values.
			/// </summary>
			public override Func<Guid, int, SchoolDay> MethodForNewJoinObject
			{
				get
				{
					return SchoolDay.App.New;
				}
				set
				{
				}
			}

			public override Func<SchoolDay, ValidationResultCollection> MethodForUpdateJoinObject
			{
				get
				{
					return SchoolDay.App.Update;
				}
				set
				{
				}
			}

			public override Func<Guid, int, string, SchoolDay.Composite> MethodForNewComposite
			{
				get
				{
					return SchoolDay.App.NewComposite;
				}
				set
				{
				}

			}

			public override Func<SchoolDay.Composite, ValidationResultCollection> MethodForUpdateComposite
			{
				get
				{
					return SchoolDay.App.UpdateComposite;
				}
				set
				{
				}
			}
			#endregion Method Overrides
			#endregion view/controller properties
			
		}
		#endregion
	}
}
