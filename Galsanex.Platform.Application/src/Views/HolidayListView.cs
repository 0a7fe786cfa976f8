/*
 * Configures the admin CRUD screens for holiday records: the main grid, the new and edit forms, a
 * reconcile action and a link to the school-day grid. It also builds a second set of states and
 * forms for listing holidays under one school day type. Each of those properties takes a base
 * state or layout from the base class through RunAdjustment and reshapes it. Each state's
 * LayoutCommand string matches the LayoutCommand set on its form. The attributed properties
 * declare the record's data fields, their defaults and how they are displayed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Lib.Application.NewValue;

namespace Galsanex.Platform.Application.Views
{
	public class HolidayListView : CrudViewBaseSimple<HolidayList, HolidayList.Full, HolidayList.App, Galsanex.Platform.Application.Data.tw_HolidayList, Guid>
	{
        /// <summary>
        /// Toolbar action that runs HolidayList.App.ReconcileHolidaysForNextFiveYears, found by
        /// method name. The method name is a string, so renaming that method needs this string
        /// changed as well. CausesDataChange is set because the call alters HolidayList data.
        /// </summary>
        public ActionConfiguration Reconcile
        {
            get
            {
                return new ActionConfiguration
                {
			        Command = "RECONCILE",
			        Method = MethodConfiguration.MethodInvoke(typeof(HolidayList.App), "ReconcileHolidaysForNextFiveYears"),
			        Label = LabelConfiguration.TextAndIcon("Reconcile Holidays for the Next Five Years", "tw-icon-attachresource"),
			        Mask = "Reconciling....",
			        CausesDataChange = true,
				    OperatingOnTypes = new List<Type>{typeof(HolidayList)}
                };
            }
        }

        /// <summary>
        /// Status-bar link that opens the SchoolDayView grid. With AbsolutelyNothing selection it
        /// takes no selected row with it.
        /// </summary>
        public ViewLinkConfiguration GoToSchoolDays
        {
            get
            {
                return new ViewLinkConfiguration
                {
			        ViewName = typeof(SchoolDayView),
			        Command = "GRID",
			        Launch = new LaunchConfiguration { Type = Common.Admin.Views.LaunchType.StatusBarLink },
			        Label = LabelConfiguration.TextAndIcon("Edit School Days", "tw-icon-calendar-check"),
			        Selection = SelectionConfiguration.AbsolutelyNothing()
                };
            }
        }

		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
		{
            // Inserting at index 0 puts Reconcile first in the toolbar, while GoToSchoolDays is
            // appended last. Both strings match the property names above, so renaming either
            // property needs the string changed too.
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("Reconcile"));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("GoToSchoolDays"));
			// Sets the grid layout's sort directly to newest date first, which is separate from
			// the Title-ascending GridInitialSort further down.
			layout.InitialSort = new SortBy { PropertyName = "Date", Direction = SortDirection.Descending };
            
            layout.Label = LabelConfiguration.TextOnly("Generated Holidays");
            // The warning goes at index 0 so it sits above the grid. Its text points to the
            // GoToSchoolDays button added above.
            layout.Items.InsertAt(0, FieldConfiguration.TemplateField("<div style='margin: 15px'><strong style='color: red;'>IMPORTANT!</strong> Editing the list below will have <strong style='color: red;'>NO EFFECT</strong> on any school days that have already been created for the current academic year. If you wish to edit holidays for the current academic year, you must go to the School Days table and edit them there (click the 'Edit School Days' button above for a shortcut). If you wish to permanently disable any holidays (or enable some not listed here) you may go to Client Settings > Holiday Options.</div>"));
			return layout;
		}

		/// <summary>
		/// Two horizontal rows, Title and Date then SchoolDayTypeID and Description. Because this
		/// list is never null here, EditFormFields also builds from it.
		/// </summary>
		public override List<LayoutFieldConfiguration> OverrideNewFormItems => new List<LayoutFieldConfiguration>{
            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{
                FieldConfiguration.Auto("Title"),
                FieldConfiguration.Auto("Date")}),
            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{
                FieldConfiguration.Auto("SchoolDayTypeID"),
                FieldConfiguration.Auto("Description")})
        };

		[PrimaryKey]
		[NewValue(SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Holiday List")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid HolidayListID { get; set; }

		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public virtual String Title { get; set; }

		[NiceName("Description")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		public virtual String Description { get; set; }

		[IsRequired]
		[NiceName("Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDate)]
		[ManagedDate]
		[Searchable]
		public virtual String Date { get; set; }

		/// <summary>
		/// Starts as the default (empty) Guid and is picked from the SchoolDayType picklist. The
		/// ForeignKey attribute names SchoolDayTypeTitle as the display field for the type's Title.
		/// </summary>
		[NewValue(SpecialValue.DefaultGuid)]
		[PicklistField(PicklistName = typeof(SchoolDayType.SchoolDayTypePickList), Mode = PicklistMode.ComboBox)]
		[ForeignKey(typeof(SchoolDayType), "Title", "SchoolDayTypeTitle", "School Day Type")]
		[IsRequired]
		[NiceName("School Day Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid SchoolDayTypeID { get; set; }

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("School Day Type")]
		public string SchoolDayTypeTitle { get; set; }

		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDate)]
		[NewValue(SpecialValue.Now)]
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
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDate)]
		[NewValue(SpecialValue.Now)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		/// <summary>
		/// Grid state listing holidays for one school day type, loaded through
		/// GetBySchoolDayTypeID. The link is matched on the SchoolDayTypeID property.
		/// </summary>
		public virtual StateConfiguration ForSchoolDayType
		{
			get
			{
				var grid = RunAdjustment(Grid);
			    grid.Command = "FORSCHOOLDAYTYPE";
			    // Must equal the LayoutCommand set in ForSchoolDayTypeForm so this state opens
			    // that layout.
			    grid.LayoutCommand = "FORSCHOOLDAYTYPEFORM";
			    grid.Method = MethodConfiguration.MethodInvoke(typeof(HolidayList.App), nameof(HolidayList.App.GetBySchoolDayTypeID));
			    grid.OperatingOnTypeMatchPropertyName = "SchoolDayTypeID";
			    return grid;
			}
		}

		public virtual LayoutConfiguration ForSchoolDayTypeForm
		{
			get
			{
				var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORSCHOOLDAYTYPEFORM";
                // Reworks each grid in the layout. It drops the type-title column and swaps the
                // generic Delete and Edit menu entries for their ForSchoolDayType variants.
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    // Every row here comes from one school day type's query, so the
                    // SchoolDayTypeTitle column is removed.
                    grid.ColumnSetup.RemoveBy("SchoolDayTypeTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x =>
                    {
                        x.PropertyName = nameof(DeleteForSchoolDayType);
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = nameof(EditForSchoolDayType);
                    // Adds an "Edit " entry for EditForSchoolDayType right after Edit, and the
                    // next step retitles the original Edit entry. That leaves both menu items in
                    // place.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration { PropertyName = nameof(EditForSchoolDayType), Title = "Edit " });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return grid;
                });
                layout.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForSchoolDayType));
                // Only fills a sort if the base grid form supplied none.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForSchoolDayType));
                layout.Label = LabelConfiguration.TextOnly("Holiday Lists");
                // The bottom toolbar may be absent, so it is checked for null before "Tree" is
                // removed.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
			}
		}

		[TemplateField]
		public string NewForSchoolDayTypeTemplate => "<div class='tw-info-header'>Add Holiday List to School Day Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

        public virtual StateConfiguration NewForSchoolDayType
        {
            get
            {
                // Copies the standard New state. It is re-tagged with its own command and a layout
                // command that matches NewForSchoolDayTypeForm.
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
                var dataMap = new ParameterMap("HolidayListTitle", "HolidayListTitle");
                layout.LayoutCommand = "NEWFORSCHOOLDAYTYPEFORM";
                // nameof yields just "SchoolDayTypeID", so this removes this view's own type
                // field. In this context the type comes from the surrounding school day type.
                layout.Items.RemoveBy(nameof(SchoolDayType.SchoolDayTypeID));
                layout.Label.Text = "Add Holiday List to School Day Type";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForSchoolDayTypeTemplate)));
                // Wraps the HolidayListID field in a labelled horizontal fieldset at 95% width. No
                // other field is changed.
                layout.Items.ReplaceBy(x => x.PropertyName == nameof(HolidayList.HolidayListID),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly($"Find an existing Holiday List or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>{
                            FieldConfiguration.Auto(nameof(HolidayList.HolidayListID)).WithSize(SizeConfiguration.Anchor95)
                        }
                    }) ;
                // Renames the SaveNewAndContinue toolbar button to SaveNewAndNew and binds Enter
                // to it, so pressing Enter saves and opens a fresh form.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        public virtual StateConfiguration EditForSchoolDayType
        {
            get
            {
                // Same pattern as NewForSchoolDayType, based on the standard Edit state.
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
                // Removes the type field for the same reason as in NewForSchoolDayTypeForm, then
                // marks the first field to take focus.
                layout.Items.RemoveBy(nameof(SchoolDayType.SchoolDayTypeID));
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForSchoolDayType
        {
            get
            {
                // Reuses the standard Delete action under its own command, with the label
                // "Remove".
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORSCHOOLDAYTYPE";
                action.Label.Text = "Remove";
                return action;
            }
        }
		/// <summary>
		/// Title is the widest column at 240. Both ID columns are given width 0.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns =>
		    new FastColumnList
		    {
			    {"Title", 240},
			    {"HolidayListID", 0},
			    {"Description", 120},
			    {"Date", 120},
			    {"SchoolDayTypeTitle", 120},
			    {"SchoolDayTypeID", 0}
		    };
		public override string GridLabelText => "Holiday Lists";
		public override SortBy GridInitialSort => new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending };
		public override string EditFormTitle => "Edit Holiday List: {{Title}}";
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// The ?? fallback to AdjustNewFormItems(NewFormFields) is only reached if
				// OverrideNewFormItems returns null.
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				// Adds the modifiable-fields fieldset keyed on HolidayListID, which appears only
				// on the edit form.
				fields.Add(GetModifiableFieldset("HolidayListID"));
				return fields;
			}
		}
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Starts from the new-form list and appends the audit and type-title fields,
				// skipping any already present. With the current {"HolidayListID"} the result is
				// HolidayListID, Created, CreatedBy, Modified, ModifiedBy, SchoolDayTypeTitle.
				var newFormDataFields = NewFormAdditionalDataFields;
				var resultList = newFormDataFields.ToList();
				if(!resultList.Contains("Created")) resultList.Add("Created");
				if(!resultList.Contains("CreatedBy")) resultList.Add("CreatedBy");
				if(!resultList.Contains("Modified")) resultList.Add("Modified");
				if(!resultList.Contains("ModifiedBy")) resultList.Add("ModifiedBy");
				if(!resultList.Contains("SchoolDayTypeTitle")) resultList.Add("SchoolDayTypeTitle");
				newFormDataFields = resultList.ToArray();
				return newFormDataFields;
			}
		}

		public override string NewFormTitle => "Add Holiday List";
		/// <summary>
		/// Used as the new form's fields only if OverrideNewFormItems is overridden to return null.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>{
            FieldConfiguration.Auto("Title"),
            FieldConfiguration.Auto("Description"),
            FieldConfiguration.Auto("Date"),
            FieldConfiguration.Auto("SchoolDayTypeID")};
		/// <summary>
		/// Sends HolidayListID with the new form even though it is not a visible field.
		/// </summary>
		public override string[] NewFormAdditionalDataFields => new string[] {"HolidayListID"};
    }
}
