/*
 * Configures the admin CRUD screens for the record that links one Calendar to one Application Role
 * Type, keyed by its own Guid. Two mirrored sets of members show the links from either side: the
 * ForApplicationRoleType group lists, adds and removes Calendars for one role type, and the
 * ForCalendar group does the same for Application Role Types on one Calendar. Each group pairs a
 * state with a layout through matching command strings, and derives from the base Grid, GridForm,
 * New, NewForm and Delete configurations through RunAdjustment before changing them. The shared
 * edit and new forms at the end supply the field lists that both groups start from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    public class CalendarJoinApplicationRoleTypeView : CrudViewBaseSimple<CalendarJoinApplicationRoleType, CalendarJoinApplicationRoleType.Full, CalendarJoinApplicationRoleType.App, tw_CalendarJoinApplicationRoleType, System.Guid>
    {
		[DataField]
		[NiceName("Application Role Type")]
		public string ApplicationRoleTitleFull { get ; set; }

		public LayoutConfiguration ChangeForCalendarForm(LayoutConfiguration layout)
		{
			// Mutates the layout that is passed in and returns that same instance, relabelling the
			// Edit toolbar item as "Edit Bridge" with a wrench icon.
			layout.TopToolbar.ChangeBy("Edit", x => x.WithLabel(LabelConfiguration.TextAndIcon("Edit Bridge", "tw-icon-wrench")));
			return layout;
		}
		
		/// <summary>
		/// Primary key of the link row; a new Guid is generated for each new record, and the field
		/// stays hidden and disabled so users never type it.
		/// </summary>
		[Hidden]
		[NiceName("Calendar Join Application Role Type")]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[Sortable]
		[PrimaryKey]
		[IsRequired]
		[Disabled]
		[DataField]
		[DoNotEncode]
		public virtual Guid CalendarJoinApplicationRoleTypeID {get;set;}

			/// <summary>
			/// Required link to the Calendar; the ForeignKey attribute names Calendar's Title and
			/// the CalendarTitle property that holds it for display.
			/// </summary>
			[NiceName("Calendar")]
			[PicklistField(PicklistName = typeof(Calendar.CalendarPickList), Mode=PicklistMode.Append)]
			[ForeignKey(typeof(Calendar), "Title", "CalendarTitle", "Calendar")]
			[Sortable]
		[IsRequired]
		[DataField]
		[DoNotEncode]
		public virtual Guid CalendarID {get;set;}
		
		/// <summary>
		/// Display partner of CalendarID: it is shown and sorted in the grid and read by the
		/// HeaderForEdit template.
		/// </summary>
		[Sortable]
		[Searchable]
		[NiceName("Calendar")]
		[DataField]
		public string CalendarTitle {get;set;}

			/// <summary>
			/// Required link to the Application Role Type; its display partner is
			/// ApplicationRoleTypeTitle, named in the ForeignKey attribute.
			/// </summary>
			[NiceName("Application Role Type")]
			[PicklistField(PicklistName = typeof(AllApplicationRoleTypesPickList), Mode=PicklistMode.Append)]
			[ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
			[Sortable]
		[IsRequired]
		[DataField]
		[DoNotEncode]
		public virtual Guid ApplicationRoleTypeID {get;set;}
		
		[Sortable]
		[Searchable]
		[NiceName("Application Role Type")]
		[DataField]
		public string ApplicationRoleTypeTitle {get;set;}
		

		/// <summary>
		/// Audit timestamp that defaults to the current time on new records and is disabled for
		/// editing; Modified below follows the same rule.
		/// </summary>
		[NewValue(NewValue.SpecialValue.Now)]
		[NiceName("Created")]
		[Sortable]
		[Disabled]
		[IsRequired]
		[DataField]
		[DoNotEncode]
		public virtual DateTime Created {get;set;}
		
		[NiceName("Created By")]
		[Sortable]
		[Disabled]
		[DataField]
		[DoNotEncode]
		public virtual Guid? CreatedBy {get;set;}
		

		[NewValue(NewValue.SpecialValue.Now)]
		[NiceName("Modified")]
		[Sortable]
		[Disabled]
		[IsRequired]
		[DataField]
		[DoNotEncode]
		public virtual DateTime Modified {get;set;}
		
		[NiceName("Modified By")]
		[Sortable]
		[Disabled]
		[DataField]
		[DoNotEncode]
		public virtual Guid? ModifiedBy {get;set;}
		
	
		/// <summary>
		/// Grid state used inside an Application Role Type, which lists that role type's Calendars.
		/// Its rows come from App.GetByApplicationRoleTypeID, and the match property names the join
		/// column compared with the record in context.
		/// </summary>
		public virtual StateConfiguration ForApplicationRoleType
		{
			get {
				StateConfiguration result = RunAdjustment(Grid);
				result.Command = "FORAPPLICATIONROLETYPE";
				// Must equal the LayoutCommand set in ForApplicationRoleTypeForm, because that
				// string pairs this state with its layout.
				result.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
				result.Method = MethodConfiguration.MethodInvoke(typeof(CalendarJoinApplicationRoleType.App), nameof(CalendarJoinApplicationRoleType.App.GetByApplicationRoleTypeID));
				result.OperatingOnTypeMatchPropertyName = "ApplicationRoleTypeID";
				var tl = result.OperatingOnTypes ?? new List<Type>();
                if (!tl.Contains(typeof(ApplicationRoleType))) tl.Add(typeof(ApplicationRoleType));
if (!tl.Contains(typeof(Calendar))) tl.Add(typeof(Calendar));
				
				return result;
			}
		}

		/// <summary>
		/// Layout for the ForApplicationRoleType grid. It starts from the adjusted GridForm and
		/// points the grid's actions at the role-type-specific members of this class.
		/// </summary>
		public virtual LayoutConfiguration ForApplicationRoleTypeForm
		{
			get {
				LayoutConfiguration result = RunAdjustment(GridForm);
				result.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
				
				result.Items.ChangeBy((gridField) => gridField is GridConfiguration, (gridField) => {
								var grid = (gridField as GridConfiguration);
								// Every row shares the same role type, so its title column is
								// dropped.
								grid.ColumnSetup.RemoveBy("ApplicationRoleTypeTitle");
								// Delete in the context menu is redirected to
								// DeleteForApplicationRoleType, so it uses that action's command
								// and the "Remove" wording.
								grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForApplicationRoleType"; x.Title = "Remove"; return x; });
	
								// Double-click and the inserted menu item both use
								// EditForApplicationRoleTypeForm, which opens the Calendar in its
								// own window.
								grid.DoubleClickPropertyName = "EditForApplicationRoleTypeForm";
								grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration {PropertyName = "EditForApplicationRoleTypeForm", Title = "Edit ApplicationRoleType"});
								grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {x.Title = "Edit Relationship to ApplicationRoleType"; return x; });
								return grid;
							});

				result.TopToolbar.ChangePropertyName("New", "NewForApplicationRoleType");
				// A grid sort is applied only when the inherited layout has none, so an existing
				// InitialSort is kept.
				if (result.InitialSort == null) AdjustGridSort(result);
				result.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForApplicationRoleTypeForm"));
				result.TopToolbar.ChangePropertyName("Delete", "DeleteForApplicationRoleType");
	

				result.Label = LabelConfiguration.TextOnly("Belongs to Calendars");
				// The bottom toolbar can be null, so the Tree item is removed only when a toolbar
				// exists.
				if (result.BottomToolbar != null) result.BottomToolbar.RemoveBy("Tree");
				// Runs after all items are added or removed, so focus goes to the first focusable
				// field of the final layout.
				result.FocusPropertyName = FirstFocusableField(result.Items);
				return result;
			}
		}
        /// <summary>
        /// Handlebars-style header for the new form; it renders the Title from the __view object
        /// between the bold tags.
        /// </summary>
        [TemplateField]
        public string NewForApplicationRoleTypeTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Application Role Type <b>{{#with __view}}{{Title}}{{/with}}</b> to Calendar</div>";
            }
        }
		/// <summary>
		/// New-record state for the role-type side. It reuses the base New configuration and routes
		/// to NewForApplicationRoleTypeForm through the NEWFORAPPLICATIONROLETYPEFORM layout
		/// command.
		/// </summary>
		public virtual StateConfiguration NewForApplicationRoleType
		{
			get {
				StateConfiguration result = RunAdjustment(New);
				result.Command = "NEWFORAPPLICATIONROLETYPE";
				result.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
				result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return result;
			}
		}

		/// <summary>
		/// The role type is given by context, so its ID field is removed. Only the Calendar picker
		/// is left, wrapped in a labelled vertical fieldset under the template header.
		/// </summary>
		public virtual LayoutConfiguration NewForApplicationRoleTypeForm
		{
			get {
				LayoutConfiguration result = RunAdjustment(NewForm);
				ParameterMap pm = new ParameterMap("Title", "CalendarTitle");
				result.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
				result.Items.RemoveBy("ApplicationRoleTypeID");
				result.Label.Text = "Add Calendar to Application Role Type";
				result.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForApplicationRoleTypeTemplate)));

				result.Items.ReplaceBy(x => x.PropertyName == "CalendarID", new FieldSetConfiguration
											{
												Label = LabelConfiguration.TextOnly("Find an existing Calendar or create a new one..."),
												Layout = FieldSetLayout.Vertical,
												Items = new List<LayoutFieldConfiguration>{
													FieldConfiguration.Auto("CalendarID").WithSize(SizeConfiguration.Anchor95)}});
								 
				// Enter runs SaveNewAndNew, so the user can add several Calendars one after
				// another without leaving the form.
				result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				result.TopToolbar.SetEnter("SaveNewAndNew");
				result.FocusPropertyName = FirstFocusableField(result.Items);
				return result;
			}
		}
		/// <summary>
		/// Starts from this class's Delete override, which keeps the "Removing..." mask, and gives
		/// it a command of its own for the role-type grid.
		/// </summary>
		public virtual ActionConfiguration DeleteForApplicationRoleType
		{
			get {
				ActionConfiguration result = RunAdjustment(Delete);
				result.Command = "DELETEFORAPPLICATIONROLETYPE";
				result.Label.Text = "Remove";
				return result;
			}
		}
			/// <summary>
			/// Opens the selected row's Calendar in CalendarView's EDIT command in a separate
			/// window; the action is enabled only when a row is selected.
			/// </summary>
			public virtual ViewLinkConfiguration EditForApplicationRoleTypeForm
			{
				get {
				ViewLinkConfiguration result = new ViewLinkConfiguration();
				result.ViewName = typeof(CalendarView);
				result.Command = "EDIT";
				result.Label = LabelConfiguration.TextAndIcon("Edit Calendar", "tw-icon-edit");
				result.Launch = LaunchConfiguration.Window;
				result.Selection = SelectionConfiguration.RequiredAndEnableOn(); 
				return result;
			}
			}
			/// <summary>
			/// Opens a blank CalendarView NEW form in a window; the "*" entry in IgnoreParameters
			/// keeps the current context from being passed to it.
			/// </summary>
			public virtual ViewLinkConfiguration NewCalendarForApplicationRoleType
			{
				get {
				ViewLinkConfiguration result = new ViewLinkConfiguration();
				result.ViewName = typeof(CalendarView);
				result.Command = "NEW";
				result.Label = LabelConfiguration.TextAndIcon("Create New Calendar", "tw-icon-edit");
				result.Launch = LaunchConfiguration.Window;
				result.IgnoreParameters = new List<string> {"*"};
				return result;
			}
			}

        
				/// <summary>
				/// Mirror of ForApplicationRoleType for use inside a Calendar. Rows come from
				/// App.GetByCalendarID and are matched on CalendarID, and the layout command pairs
				/// it with ForCalendarForm.
				/// </summary>
				public virtual StateConfiguration ForCalendar
				{
					get {
						StateConfiguration result = RunAdjustment(Grid);
						result.Command = "FORCALENDAR";
						result.LayoutCommand = "FORCALENDARFORM";
						result.Method = MethodConfiguration.MethodInvoke(typeof(CalendarJoinApplicationRoleType.App), nameof(CalendarJoinApplicationRoleType.App.GetByCalendarID));
						result.OperatingOnTypeMatchPropertyName = "CalendarID";
						var tl = result.OperatingOnTypes ?? new List<Type>();
                if (!tl.Contains(typeof(ApplicationRoleType))) tl.Add(typeof(ApplicationRoleType));
if (!tl.Contains(typeof(Calendar))) tl.Add(typeof(Calendar));
						
						return result;
					}
				}

				/// <summary>
				/// Mirror of ForApplicationRoleTypeForm. The CalendarTitle column is removed, and
				/// Delete, double-click and Edit are routed to the calendar-side members, which
				/// open ApplicationRoleTypeView.
				/// </summary>
				public virtual LayoutConfiguration ForCalendarForm
				{
					get {
						LayoutConfiguration result = RunAdjustment(GridForm);
						result.LayoutCommand = "FORCALENDARFORM";
						
						result.Items.ChangeBy((gridField) => gridField is GridConfiguration, (gridField) => {
										var grid = (gridField as GridConfiguration);
										grid.ColumnSetup.RemoveBy("CalendarTitle");
										grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForCalendar"; x.Title = "Remove"; return x; });
		
										grid.DoubleClickPropertyName = "EditForCalendarForm";
										grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration {PropertyName = "EditForCalendarForm", Title = "Edit ApplicationRoleType"});
										grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {x.Title = "Edit Relationship to ApplicationRoleType"; return x; });
										return grid;
									});

						result.TopToolbar.ChangePropertyName("New", "NewForCalendar");
						if (result.InitialSort == null) AdjustGridSort(result);
						result.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForCalendarForm"));
						result.TopToolbar.ChangePropertyName("Delete", "DeleteForCalendar");
			

						result.Label = LabelConfiguration.TextOnly("Using this Calendar");
						if (result.BottomToolbar != null) result.BottomToolbar.RemoveBy("Tree");
						result.FocusPropertyName = FirstFocusableField(result.Items);
						return result;
					}
				}
        [TemplateField]
        public string NewForCalendarTemplate
        {
            get
            {
                // Same template style as NewForApplicationRoleTypeTemplate, but the __view Title
                // is placed as the Calendar name.
                return "<div class='tw-info-header'>Add Application Role Type to Calendar <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
				public virtual StateConfiguration NewForCalendar
				{
					get {
						StateConfiguration result = RunAdjustment(New);
						result.Command = "NEWFORCALENDAR";
						result.LayoutCommand = "NEWFORCALENDARFORM";
						result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
						return result;
					}
				}

				/// <summary>
				/// Mirror of NewForApplicationRoleTypeForm: the Calendar comes from context, so
				/// CalendarID is removed and only the role type picker is left.
				/// </summary>
				public virtual LayoutConfiguration NewForCalendarForm
				{
					get {
						LayoutConfiguration result = RunAdjustment(NewForm);
						ParameterMap pm = new ParameterMap("Title", "ApplicationRoleTypeTitle");
						result.LayoutCommand = "NEWFORCALENDARFORM";
						result.Items.RemoveBy("CalendarID");
						result.Label.Text = "Add Application Role Type to Calendar";
						result.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForCalendarTemplate)));

						result.Items.ReplaceBy(x => x.PropertyName == "ApplicationRoleTypeID", new FieldSetConfiguration
														{
															Label = LabelConfiguration.TextOnly("Find an existing Application Role Type or create a new one..."),
															Layout = FieldSetLayout.Vertical,
															Items = new List<LayoutFieldConfiguration>{
																FieldConfiguration.Auto("ApplicationRoleTypeID").WithSize(SizeConfiguration.Anchor95)}});
										 
						result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
						result.TopToolbar.SetEnter("SaveNewAndNew");
						result.FocusPropertyName = FirstFocusableField(result.Items);
						return result;
					}
				}
				/// <summary>
				/// Calendar-side delete. It inherits the mask from the Delete override and sends
				/// DELETEFORCALENDAR.
				/// </summary>
				public virtual ActionConfiguration DeleteForCalendar
				{
					get {
						ActionConfiguration result = RunAdjustment(Delete);
						result.Command = "DELETEFORCALENDAR";
						result.Label.Text = "Remove";
						return result;
					}
				}
					/// <summary>
					/// Opens the selected row's Application Role Type for editing in a separate
					/// window.
					/// </summary>
					public virtual ViewLinkConfiguration EditForCalendarForm
					{
						get {
						ViewLinkConfiguration result = new ViewLinkConfiguration();
						result.ViewName = typeof(ApplicationRoleTypeView);
						result.Command = "EDIT";
						result.Label = LabelConfiguration.TextAndIcon("Edit Application Role Type", "tw-icon-edit");
						result.Launch = LaunchConfiguration.Window;
						result.Selection = SelectionConfiguration.RequiredAndEnableOn(); 
						return result;
					}
					}
					/// <summary>
					/// Opens a blank Application Role Type form, with all context parameters
					/// ignored through the "*" entry.
					/// </summary>
					public virtual ViewLinkConfiguration NewApplicationRoleTypeForCalendar
					{
						get {
						ViewLinkConfiguration result = new ViewLinkConfiguration();
						result.ViewName = typeof(ApplicationRoleTypeView);
						result.Command = "NEW";
						result.Label = LabelConfiguration.TextAndIcon("Create New Application Role Type", "tw-icon-edit");
						result.Launch = LaunchConfiguration.Window;
						result.IgnoreParameters = new List<string> {"*"};
						return result;
					}
					}

		#region SRC -- Edit Form & New Form & Delete Form
		/// <summary>
		/// Grid columns for the link row. The three ID columns get width 0, and only the two titles
		/// get a visible 120 width.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				FastColumnList result = new FastColumnList();
				result.Add("CalendarJoinApplicationRoleTypeID",0);
				result.Add("CalendarTitle",120);
				result.Add("CalendarID",0);
				result.Add("ApplicationRoleTypeTitle",120);
				result.Add("ApplicationRoleTypeID",0);
				return result;
			}
		}
		public override string GridLabelText
		{
			get
			{
				return "Calendar Join Application Role Types";
			}
		}
		public override SortBy GridInitialSort
		{
			get
			{
				// Default sort for the grid; the For* layouts call AdjustGridSort only when their
				// inherited layout has no InitialSort.
				return new SortBy { PropertyName = "CalendarTitle" };
			}
		}
		public override string EditFormTitle
		{
			get
			{
				return "Edit  Application Role Type to Calendar ";
			}
		}
		[TemplateField]
		public string HeaderForEdit
		{
			get
			{
				// Reads ApplicationRoleTypeTitle and CalendarTitle, which
				// EditFormAdditionalDataFields adds to the edit form's data.
				return "<div style='padding: 10px;'>Application Role Type :&nbsp;&nbsp;<b>{{ApplicationRoleTypeTitle}}</b><br/><br/>Calendar:&nbsp;&nbsp;<b>{{CalendarTitle}}</b></div>";
			}
		}
		/// <summary>
		/// Builds the edit form from the new form's field list, or from the override when one is
		/// set, and then changes it.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				var result = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				// Adds buttons that open either linked record, each auto-selecting the first row.
				// The header is inserted at index 0 afterwards, so it ends up above these buttons.
				result.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration> { 
							FieldConfiguration.Button("EditForApplicationRoleTypeForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
							FieldConfiguration.Button("EditForCalendarForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
						}));
				result.InsertAt(0, FieldConfiguration.TemplateField(nameof(HeaderForEdit)));
				// Both foreign keys are removed, so an existing link's pair cannot be changed in
				// the edit form; the key goes into the modifiable fieldset appended below.
				result.RemoveBy("ApplicationRoleTypeID");
				result.RemoveBy("CalendarID");
				result.Add(GetModifiableFieldset("CalendarJoinApplicationRoleTypeID"));
				return result;
			}
		}
		
		/// <summary>
		/// Starts from the new form's data fields and appends the audit and title fields, skipping
		/// any already present. With the current single key entry, the result has seven names.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				var df = NewFormAdditionalDataFields;
				var list = df.ToList();	
				if (!list.Contains("Created")) list.Add("Created");
if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
if (!list.Contains("Modified")) list.Add("Modified");
if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
if (!list.Contains("CalendarTitle")) list.Add("CalendarTitle");
if (!list.Contains("ApplicationRoleTypeTitle")) list.Add("ApplicationRoleTypeTitle");
				
				df = list.ToArray();
				return df;
			}
		}
		
		public override string NewFormTitle
		{
			get
			{
				return "Add  Application Role Type to Calendar ";
			}
		}
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// Both foreign keys use Auto fields. The For* new forms remove one of them and the
				// edit form removes both.
				return new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.Auto("CalendarID"),
FieldConfiguration.Auto("ApplicationRoleTypeID"),
				};
			}
		}
		public override string[] NewFormAdditionalDataFields
		{
			get	
			{
				// The key is sent as hidden data, so a generated Guid travels with the form even
				// though no field shows it.
				return new string[] { "CalendarJoinApplicationRoleTypeID"};
			}
		}
		public override LabelConfiguration DeleteLabel
		{
			get
			{
				return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
			}
		}
		/// <summary>
		/// Base delete with a "Removing..." mask; DeleteForApplicationRoleType and
		/// DeleteForCalendar both start from this through RunAdjustment.
		/// </summary>
		public override ActionConfiguration Delete
		{
			get
			{
				ActionConfiguration result = base.Delete;
				result.Mask = "Removing...";
				return result;
			}
		}
		#endregion
    }

}
