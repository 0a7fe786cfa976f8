/*
 * Declares the employee view's data-bound columns through attributes. It then builds three
 * families of grid, new, edit and delete states that list and manage employees under one
 * application role type, one email address or one person. Each state property starts from an
 * inherited base configuration passed through RunAdjustment and renames its Command and
 * LayoutCommand, so each state and its form carry the same layout string. It also swaps toolbar
 * and context-menu entries to the matching variant properties. The Views region defines the plain
 * grid and forms, and the nested NiceView repeats the columns and adds a portal directory state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Data;

namespace Galsanex.Platform.Application.Views
{
		public partial class EmployeeView
		{
			/// <summary>
			/// The getter builds a throwaway Employee only to read its system class id, and the
			/// empty setter discards any assigned value. The value therefore cannot be changed
			/// through binding. EditFormFields maps it to ParentSystemClassID for the Notes
			/// subview.
			/// </summary>
			[DataField]
			public int SystemClassID { get { return (new Employee()).GetSystemClassId(); } set { } }
			

#region CRUD Columns

		// Primary Key, Required, and New Entity Field Attributes -------------------------------
			[PrimaryKey]
			[NewValue(NewValue.SpecialValue.NewGuid)]
			[IsRequired()]
			[NiceName("Employee")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Hidden]
			[Disabled]
			public virtual Guid EmployeeID {get;set;}
			
			
			/// <summary>
			/// The person is chosen from a search-mode picklist with type-ahead off. AllowNew is
			/// false, so no person can be created from it. The finder opens PersonView.NiceView and
			/// titles a picked person as "Lastname, Firstname". The ForeignKey names PersonTitle as
			/// the property that carries the display text.
			/// </summary>
			[PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode=PicklistMode.AutoSelectAndSearch, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
			[ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
			[IsRequired()]
			[NiceName("Person")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual Guid PersonID {get;set;}
			
			/// <summary>
			/// This holds the person's display text, so grid search and sort work on a name rather
			/// than on the Guid. ForPersonForm removes this column because every row there shares
			/// one person.
			/// </summary>
			[DataField]
			[Sortable]
			[Searchable]
			[NiceName("Person")]
			public string PersonTitle { get; set; }			
			
			
			/// <summary>
			/// In Dynamic mode the picklist is driven by PersonID, so the address choices follow
			/// the selected person. The key is nullable and carries no IsRequired, so an employee
			/// may have no email address.
			/// </summary>
			[PicklistField(PicklistName = typeof(PersonEmailAddressPickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = "PersonID")]
			[ForeignKey(typeof(EmailAddress), "Email", "EmailAddressTitle", "Email Address")]
			[NiceName("Email Address")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual Guid? EmailAddressID {get;set;}
			
			/// <summary>
			/// This is the display text for EmailAddressID, filled through the ForeignKey above.
			/// ForEmailAddressForm removes it from its grid.
			/// </summary>
			[DataField]
			[Sortable]
			[Searchable]
			[NiceName("Email Address")]
			public string EmailAddressTitle { get; set; }			
			
						
			/// <summary>
			/// Capped at 50 characters, and new records start with an empty string rather than
			/// null. GridInitialSort orders by this field, and NiceView uses it as its title
			/// property.
			/// </summary>
			[NiceName("Title")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(50)]
			[NewValue("")]
			public virtual string Title {get;set;}
			

			/// <summary>
			/// Capped at 50 characters, and new records start with an empty string.
			/// </summary>
			[NiceName("Position")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(50)]
			[NewValue("")]
			public virtual string Position {get;set;}
			
			
			/// <summary>
			/// This key is required, so every employee has a role. The ForeignKey copies
			/// ApplicationRoleType.Title into ApplicationRoleTypeTitle for display.
			/// </summary>
			[PicklistField(PicklistName = typeof(EmployeeApplicationRoleTypePicklist), Mode = PicklistMode.Dynamic)]
			[ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
			[IsRequired()]
			[NiceName("Role")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual Guid ApplicationRoleTypeID {get;set;}
			
			/// <summary>
			/// ForApplicationRoleTypeForm removes this column because all of its rows share one
			/// role type.
			/// </summary>
			[DataField]
			[Sortable]
			[Searchable]
			[NiceName("Application Role Type")]
			public string ApplicationRoleTypeTitle { get; set; }			
			
						
			/// <summary>
			/// Free-text identifier capped at 50 characters, which new records start as an empty
			/// string.
			/// </summary>
			[NiceName("Employee Identification")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(50)]
			[NewValue("")]
			public virtual string EmployeeIdentification {get;set;}
			

			/// <summary>
			/// This is a required bool that defaults to true, so new employees are listed in the
			/// directory unless it is cleared. The value is shown as Yes/No, with "unknown" as the
			/// third text.
			/// </summary>
			[IsRequired()]
			[NiceName("Show In Employee Directory")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(true)]
			public virtual bool ShowInDirectory {get;set;}
			
			
			/// <summary>
			/// Nullable, and shown as a date only even though it is stored as a DateTime.
			/// </summary>
			[NiceName("Start Date")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[ManagedDate]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
			public virtual DateTime? StartDate {get;set;}
			
			
			/// <summary>
			/// Nullable; left empty while the person is still employed.
			/// </summary>
			[NiceName("Left Date")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[ManagedDate]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
			public virtual DateTime? LeftDate {get;set;}
			

			/// <summary>
			/// The field allows up to 1000 characters, unlike the 50-character text fields above.
			/// </summary>
			[NiceName("Left Reason")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(1000)]
			public virtual string LeftReason {get;set;}
			

			/// <summary>
			/// The display texts are HTML spans with CSS classes, and DoNotEncode is set on this
			/// field. New records are active by default. GridTopToolbar adds a picklist filter on
			/// this property.
			/// </summary>
			[NiceName("Active")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
			[NewValue(true)]
			public virtual bool Active {get;set;}
			
			
			/// <summary>
			/// New records are stamped with the system time. Disabled keeps users from editing it.
			/// </summary>
			[IsRequired()]
			[NiceName("Created")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
			[NewValue(NewValue.SpecialValue.SystemNow)]
			public virtual DateTime Created {get;set;}
			
			
			/// <summary>
			/// This field appears on no form. EditFormAdditionalDataFields adds it so that edit
			/// forms still load it.
			/// </summary>
			[NiceName("Created By")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual Guid? CreatedBy {get;set;}
			
			
			/// <summary>
			/// Starts at the system time on creation. Like Created it is disabled, so users never
			/// set it.
			/// </summary>
			[IsRequired()]
			[NiceName("Modified")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
			[NewValue(NewValue.SpecialValue.SystemNow)]
			public virtual DateTime Modified {get;set;}
			
			
			/// <summary>
			/// Loaded on edit forms through EditFormAdditionalDataFields, though it is not a form
			/// field.
			/// </summary>
			[NiceName("Modified By")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual Guid? ModifiedBy {get;set;}
			
#endregion

#region Form Views

// For Application Role Type




#region CRUD States


public virtual StateConfiguration ForApplicationRoleType
			{
				// Grid state for employees shown under one application role type. It pairs with
				// ForApplicationRoleTypeForm through the shared LayoutCommand string.
				get
				{
					// RunAdjustment(Grid) yields the adjusted base grid state. Everything below
					// only overrides parts of that result.
					var grid = RunAdjustment(Grid);


					// The command string identifies this variant state. It must stay distinct from
					// the other For* variants.
					grid.Command = "FORAPPLICATIONROLETYPE";

					// Must equal the LayoutCommand set in ForApplicationRoleTypeForm, or the state
					// and its form no longer match.
					grid.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";

					// Rows come from Employee.App.GetByApplicationRoleTypeID, named by string,
					// instead of the base grid's method.
					grid.Method = MethodConfiguration.MethodInvoke(typeof(Employee.App), "GetByApplicationRoleTypeID");


					grid.OperatingOnTypeMatchPropertyName = "ApplicationRoleTypeID"; // This will filter the result set every time an ApplicationRoleType is selected.
					
					// The same object is returned after in-place edits; no copy is made here.
					return grid;
				}
			}

/// <summary>
/// Grid form for the role-type state. The generic grid becomes a relationship list whose delete,
/// edit and new actions point at the ForApplicationRoleType variants.
/// </summary>
public virtual LayoutConfiguration ForApplicationRoleTypeForm
			{
				get
				{
					// Starts from the adjusted base GridForm. Every change below mutates that
					// object.
					var formEmployee = RunAdjustment(GridForm);

					formEmployee.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";




					// ChangeBy runs the lambda on each item matching the predicate and uses the
					// returned value for that item.
					formEmployee.Items.ChangeBy(
						a => a is GridConfiguration,
						a =>
						{
							// The predicate has already checked the type, so this cast yields a
							// non-null grid.
							var employee = a as GridConfiguration;


                            // Every row shares the same role type, so its title column is dropped.
                            employee.ColumnSetup.RemoveBy("ApplicationRoleTypeTitle");
							 


							// The row-menu Delete now calls DeleteForApplicationRoleType and reads
							// "Remove", matching that action's label.
							employee.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
								x =>
								{
									x.PropertyName = "DeleteForApplicationRoleType";
									x.Title = "Remove";
									return x;
								});



							// Double-click opens the role-type edit state rather than the plain
							// Edit state.
							employee.DoubleClickPropertyName = "EditForApplicationRoleType";

							// This runs before the Edit retitle below, and that ChangeBy matches
							// only PropertyName "Edit", so the inserted item keeps its title. The
							// menu ends up with "Edit Relationship to " and then "Edit ".
							employee.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
															 new ContextMenuConfiguration() { PropertyName = "EditForApplicationRoleType", Title = "Edit " });

							employee.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
								x =>
								{
									x.Title = "Edit Relationship to ";
									return x;
								});



							return employee;
						});


                     

					// The New button opens NewForApplicationRoleType, whose form hides the role
					// type field.
					formEmployee.TopToolbar.ChangePropertyName("New", "NewForApplicationRoleType");

					// The default sort is applied only when the base form has none, so an
					// inherited sort survives.
					if (formEmployee.InitialSort == null) AdjustGridSort(formEmployee);



					// The toolbar Delete routes to the same variant as the row menu's Remove.
					formEmployee.TopToolbar.ChangePropertyName("Delete", "DeleteForApplicationRoleType");						

					formEmployee.Label = LabelConfiguration.TextOnly("Employees");
     


					// A bottom toolbar may be absent. When present, its Tree item is removed.
					if (formEmployee.BottomToolbar != null) formEmployee.BottomToolbar.RemoveBy("Tree");




					// Runs after all item changes, so the focus target comes from the final item
					// list.
					formEmployee.FocusPropertyName = FirstFocusableField(formEmployee.Items);
					return formEmployee;
				}
			}



			/// <summary>
			/// Header shown above the new form. The Handlebars {{#with __view}} block reads Title
			/// from the __view context object. NewForApplicationRoleTypeForm inserts it by property
			/// name.
			/// </summary>
			[TemplateField]
			public string NewForApplicationRoleTypeTemplate { get { return @"<div class='tw-info-header'>Add Employee to Application Role Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }
			


			public virtual StateConfiguration NewForApplicationRoleType
			{
				// New-record state for the role-type context, linked to
				// NewForApplicationRoleTypeForm by its LayoutCommand.
				get
				{
					// Built from the adjusted base New state.
					var newEmployee = RunAdjustment(New);


					newEmployee.Command = "NEWFORAPPLICATIONROLETYPE";

					// Must equal the string set in NewForApplicationRoleTypeForm.
					newEmployee.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";

					// The label passes null text with the add-new icon, so this label has an icon
					// but no text.
					newEmployee.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");




					return newEmployee;
				}
			}

			public virtual LayoutConfiguration NewForApplicationRoleTypeForm
			{
				get
				{
					// Starts from the adjusted base NewForm.
					var formNewEmployee = RunAdjustment(NewForm);

					var toTitle = new ParameterMap("EmployeeTitle", "EmployeeTitle");

					formNewEmployee.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
					// The role type field is removed here; the grid that opens this form is
					// already filtered by ApplicationRoleTypeID through
					// OperatingOnTypeMatchPropertyName.
					formNewEmployee.Items.RemoveBy("ApplicationRoleTypeID");

					// This sets Text on the existing Label object, so the base NewForm is expected
					// to have a label.
					formNewEmployee.Label.Text = "Add Employee to Application Role Type";


					// Index 0 puts the template header above every other field.
					formNewEmployee.Items.InsertAt(0,
						FieldConfiguration.TemplateField("NewForApplicationRoleTypeTemplate"));


					// The item whose PropertyName is EmployeeID is swapped for a fieldset. The
					// fieldset holds the same field at 95% anchor width under a find-or-create
					// label.
					formNewEmployee.Items.ReplaceBy(x => x.PropertyName == "EmployeeID",
						new FieldSetConfiguration()
						{
							Label = LabelConfiguration.TextOnly("Find an existing Employee or create a new one..."),
							Layout = FieldSetLayout.AutoFit,
							Items = new List<LayoutFieldConfiguration>() {   
								FieldConfiguration.Auto("EmployeeID").WithSize(SizeConfiguration.Anchor95) }
						});



					// The save-and-continue button becomes SaveNewAndNew.
					formNewEmployee.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
					// Pressing Enter triggers that same SaveNewAndNew action.
					formNewEmployee.TopToolbar.SetEnter("SaveNewAndNew");


					// Computed after the header and fieldset changes, so the focus target comes
					// from the final item list.
					formNewEmployee.FocusPropertyName = FirstFocusableField(formNewEmployee.Items);
					return formNewEmployee;
				}
			}


			public virtual StateConfiguration EditForApplicationRoleType
			{
				// Edit state reached by double-click or by "Edit " in the role-type grid. It is
				// paired with EditForApplicationRoleTypeForm.
				get
				{
					// Built from the adjusted base Edit state.
					var editEmployee = RunAdjustment(Edit);


					editEmployee.Command = "EDITFORAPPLICATIONROLETYPE";

					editEmployee.LayoutCommand = "EDITFORAPPLICATIONROLETYPEFORM";

					// The label has the edit icon and null text.
					editEmployee.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");




					return editEmployee;
				}
			}

			public virtual LayoutConfiguration EditForApplicationRoleTypeForm
			{
				get
				{
					// Starts from the adjusted base EditForm.
					var formEditEmployee = RunAdjustment(EditForm);

					formEditEmployee.LayoutCommand = "EDITFORAPPLICATIONROLETYPEFORM";
					// The role type is not editable here, in the same way as on the new form for
					// this context.
					formEditEmployee.Items.RemoveBy("ApplicationRoleTypeID");
					// The focus is marked inside the item list itself, unlike the grid and new
					// forms, which assign FocusPropertyName.
					MarkFirstFocusField(formEditEmployee.Items);
					return formEditEmployee;
				}
			}

			public virtual ActionConfiguration DeleteForApplicationRoleType
			{
				// Delete action used by both the row-menu Remove and the toolbar Delete in the
				// role-type grid.
				get
				{
					// Built from the adjusted base Delete action. Only its command and label text
					// change.
					var deleteEmployee = RunAdjustment(Delete);


					deleteEmployee.Command = "DELETEFORAPPLICATIONROLETYPE";
					// Label.Text is set on the existing label, so the base Delete is expected to
					// carry one.
					deleteEmployee.Label.Text = "Remove";
					return deleteEmployee;
				}
			}



// For EmailAddress




public virtual StateConfiguration ForEmailAddress
			{
				// Grid state for employees under one email address, paired with
				// ForEmailAddressForm. It follows the same pattern as ForApplicationRoleType.
				get
				{
					var grid = RunAdjustment(Grid);


					grid.Command = "FOREMAILADDRESS";

					grid.LayoutCommand = "FOREMAILADDRESSFORM";

					// Rows come from Employee.App.GetByEmailAddressID.
					grid.Method = MethodConfiguration.MethodInvoke(typeof(Employee.App), "GetByEmailAddressID");


					grid.OperatingOnTypeMatchPropertyName = "EmailAddressID"; // This will filter the result set every time an EmailAddress is selected.
					
					return grid;
				}
			}

public virtual LayoutConfiguration ForEmailAddressForm
			{
				get
				{
					// Grid form for the email-address state, starting from the adjusted base
					// GridForm.
					var formEmployee = RunAdjustment(GridForm);

					formEmployee.LayoutCommand = "FOREMAILADDRESSFORM";




					// The grid items are rewired in the same way as the role-type form, but target
					// the ForEmailAddress variants.
					formEmployee.Items.ChangeBy(
						a => a is GridConfiguration,
						a =>
						{
							var employee = a as GridConfiguration;


                            // Every row shares one email address, so its title column is dropped.
                            employee.ColumnSetup.RemoveBy("EmailAddressTitle");
							 


							// Row-menu Delete becomes DeleteForEmailAddress, titled "Remove".
							employee.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
								x =>
								{
									x.PropertyName = "DeleteForEmailAddress";
									x.Title = "Remove";
									return x;
								});



							// Double-click opens EditForEmailAddress.
							employee.DoubleClickPropertyName = "EditForEmailAddress";

							// As in the role-type form, this is inserted before the Edit retitle,
							// which leaves the inserted item's title unchanged.
							employee.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
															 new ContextMenuConfiguration() { PropertyName = "EditForEmailAddress", Title = "Edit " });

							employee.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
								x =>
								{
									x.Title = "Edit Relationship to ";
									return x;
								});



							return employee;
						});


                     

					// The New button routes to NewForEmailAddress.
					formEmployee.TopToolbar.ChangePropertyName("New", "NewForEmailAddress");

					// The default sort applies only when the base form has no initial sort.
					if (formEmployee.InitialSort == null) AdjustGridSort(formEmployee);



					formEmployee.TopToolbar.ChangePropertyName("Delete", "DeleteForEmailAddress");						

					formEmployee.Label = LabelConfiguration.TextOnly("Employees");
     


					// A bottom toolbar may be absent. When present, its Tree item is removed.
					if (formEmployee.BottomToolbar != null) formEmployee.BottomToolbar.RemoveBy("Tree");




					formEmployee.FocusPropertyName = FirstFocusableField(formEmployee.Items);
					return formEmployee;
				}
			}



			/// <summary>
			/// The header reads Email, not Title, from the __view context.
			/// </summary>
			[TemplateField]
			public string NewForEmailAddressTemplate { get { return @"<div class='tw-info-header'>Add Employee to Email Address <b>{{#with __view}}{{Email}}{{/with}}</b></div>"; } }
			


			public virtual StateConfiguration NewForEmailAddress
			{
				get
				{
					// New-record state for the email context, paired with NewForEmailAddressForm.
					var newEmployee = RunAdjustment(New);


					newEmployee.Command = "NEWFOREMAILADDRESS";

					newEmployee.LayoutCommand = "NEWFOREMAILADDRESSFORM";

					newEmployee.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");




					return newEmployee;
				}
			}

			public virtual LayoutConfiguration NewForEmailAddressForm
			{
				get
				{
					// Starts from the adjusted base NewForm.
					var formNewEmployee = RunAdjustment(NewForm);

					var toTitle = new ParameterMap("EmployeeTitle", "EmployeeTitle");

					formNewEmployee.LayoutCommand = "NEWFOREMAILADDRESSFORM";
					// The email address field is removed because this grid is already filtered by
					// EmailAddressID.
					formNewEmployee.Items.RemoveBy("EmailAddressID");

					formNewEmployee.Label.Text = "Add Employee to Email Address";


					// The email-specific header goes at index 0.
					formNewEmployee.Items.InsertAt(0,
						FieldConfiguration.TemplateField("NewForEmailAddressTemplate"));


					// The EmployeeID item is wrapped in the same find-or-create fieldset as the
					// other contexts.
					formNewEmployee.Items.ReplaceBy(x => x.PropertyName == "EmployeeID",
						new FieldSetConfiguration()
						{
							Label = LabelConfiguration.TextOnly("Find an existing Employee or create a new one..."),
							Layout = FieldSetLayout.AutoFit,
							Items = new List<LayoutFieldConfiguration>() {   
								FieldConfiguration.Auto("EmployeeID").WithSize(SizeConfiguration.Anchor95) }
						});



					// Renames the button to SaveNewAndNew and binds Enter to that same action.
					formNewEmployee.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
					formNewEmployee.TopToolbar.SetEnter("SaveNewAndNew");


					formNewEmployee.FocusPropertyName = FirstFocusableField(formNewEmployee.Items);
					return formNewEmployee;
				}
			}


			public virtual StateConfiguration EditForEmailAddress
			{
				get
				{
					// Edit state paired with EditForEmailAddressForm.
					var editEmployee = RunAdjustment(Edit);


					editEmployee.Command = "EDITFOREMAILADDRESS";

					editEmployee.LayoutCommand = "EDITFOREMAILADDRESSFORM";

					editEmployee.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");




					return editEmployee;
				}
			}

			public virtual LayoutConfiguration EditForEmailAddressForm
			{
				get
				{
					// Starts from the adjusted base EditForm.
					var formEditEmployee = RunAdjustment(EditForm);

					formEditEmployee.LayoutCommand = "EDITFOREMAILADDRESSFORM";
					// The email address is not editable in this context.
					formEditEmployee.Items.RemoveBy("EmailAddressID");
					MarkFirstFocusField(formEditEmployee.Items);
					return formEditEmployee;
				}
			}

			public virtual ActionConfiguration DeleteForEmailAddress
			{
				get
				{
					// Delete action for the email-address grid, relabelled "Remove".
					var deleteEmployee = RunAdjustment(Delete);


					deleteEmployee.Command = "DELETEFOREMAILADDRESS";
					deleteEmployee.Label.Text = "Remove";
					return deleteEmployee;
				}
			}



// For Person




public virtual StateConfiguration ForPerson
			{
				get
				{
					// Grid state for employees under one person, paired with ForPersonForm.
					var grid = RunAdjustment(Grid);


					grid.Command = "FORPERSON";

					grid.LayoutCommand = "FORPERSONFORM";

					// Rows come from Employee.App.GetByPersonID.
					grid.Method = MethodConfiguration.MethodInvoke(typeof(Employee.App), "GetByPersonID");


					grid.OperatingOnTypeMatchPropertyName = "PersonID"; // This will filter the result set every time a Person is selected.
					
					return grid;
				}
			}

public virtual LayoutConfiguration ForPersonForm
			{
				get
				{
					// Grid form for the person state, following the same steps as the other two
					// contexts.
					var formEmployee = RunAdjustment(GridForm);

					formEmployee.LayoutCommand = "FORPERSONFORM";




					formEmployee.Items.ChangeBy(
						a => a is GridConfiguration,
						a =>
						{
							var employee = a as GridConfiguration;


                            // Every row shares one person, so PersonTitle is dropped.
                            employee.ColumnSetup.RemoveBy("PersonTitle");
							 


							// Row-menu Delete becomes DeleteForPerson, titled "Remove".
							employee.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
								x =>
								{
									x.PropertyName = "DeleteForPerson";
									x.Title = "Remove";
									return x;
								});



							// Double-click opens EditForPerson.
							employee.DoubleClickPropertyName = "EditForPerson";

							employee.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
															 new ContextMenuConfiguration() { PropertyName = "EditForPerson", Title = "Edit " });

							employee.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
								x =>
								{
									x.Title = "Edit Relationship to ";
									return x;
								});



							return employee;
						});


                     

					// The New button routes to NewForPerson.
					formEmployee.TopToolbar.ChangePropertyName("New", "NewForPerson");

					if (formEmployee.InitialSort == null) AdjustGridSort(formEmployee);



					formEmployee.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");						

					formEmployee.Label = LabelConfiguration.TextOnly("Employees");
     


					// A bottom toolbar may be absent. When present, its Tree item is removed.
					if (formEmployee.BottomToolbar != null) formEmployee.BottomToolbar.RemoveBy("Tree");




					formEmployee.FocusPropertyName = FirstFocusableField(formEmployee.Items);
					return formEmployee;
				}
			}



			/// <summary>
			/// Header template inserted by NewForPersonForm, using the same __view block as the
			/// other contexts.
			/// </summary>
			[TemplateField]
			public string NewForPersonTemplate { get { return @"<div class='tw-info-header'>Add Employee to Person <b>{{#with __view}}{{null}}{{/with}}</b></div>"; } }
			


			public virtual StateConfiguration NewForPerson
			{
				get
				{
					// New-record state for the person context, paired with NewForPersonForm.
					var newEmployee = RunAdjustment(New);


					newEmployee.Command = "NEWFORPERSON";

					newEmployee.LayoutCommand = "NEWFORPERSONFORM";

					newEmployee.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");




					return newEmployee;
				}
			}

			public virtual LayoutConfiguration NewForPersonForm
			{
				get
				{
					// Starts from the adjusted base NewForm.
					var formNewEmployee = RunAdjustment(NewForm);

					var toTitle = new ParameterMap("EmployeeTitle", "EmployeeTitle");

					formNewEmployee.LayoutCommand = "NEWFORPERSONFORM";
					// The person field is removed because this grid is already filtered by
					// PersonID.
					formNewEmployee.Items.RemoveBy("PersonID");

					formNewEmployee.Label.Text = "Add Employee to Person";


					formNewEmployee.Items.InsertAt(0,
						FieldConfiguration.TemplateField("NewForPersonTemplate"));


					// The EmployeeID item becomes the same find-or-create fieldset used in the
					// other contexts.
					formNewEmployee.Items.ReplaceBy(x => x.PropertyName == "EmployeeID",
						new FieldSetConfiguration()
						{
							Label = LabelConfiguration.TextOnly("Find an existing Employee or create a new one..."),
							Layout = FieldSetLayout.AutoFit,
							Items = new List<LayoutFieldConfiguration>() {   
								FieldConfiguration.Auto("EmployeeID").WithSize(SizeConfiguration.Anchor95) }
						});



					// Renames the button to SaveNewAndNew and binds Enter to that same action.
					formNewEmployee.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
					formNewEmployee.TopToolbar.SetEnter("SaveNewAndNew");


					formNewEmployee.FocusPropertyName = FirstFocusableField(formNewEmployee.Items);
					return formNewEmployee;
				}
			}


			public virtual StateConfiguration EditForPerson
			{
				get
				{
					// Edit state paired with EditForPersonForm.
					var editEmployee = RunAdjustment(Edit);


					editEmployee.Command = "EDITFORPERSON";

					editEmployee.LayoutCommand = "EDITFORPERSONFORM";

					editEmployee.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");




					return editEmployee;
				}
			}

			public virtual LayoutConfiguration EditForPersonForm
			{
				get
				{
					var formEditEmployee = RunAdjustment(EditForm);

					formEditEmployee.LayoutCommand = "EDITFORPERSONFORM";
					// The person is not editable in this context.
					formEditEmployee.Items.RemoveBy("PersonID");
					MarkFirstFocusField(formEditEmployee.Items);
					return formEditEmployee;
				}
			}

			public virtual ActionConfiguration DeleteForPerson
			{
				get
				{
					// Delete action for the person grid, relabelled "Remove".
					var deleteEmployee = RunAdjustment(Delete);


					deleteEmployee.Command = "DELETEFORPERSON";
					deleteEmployee.Label.Text = "Remove";
					return deleteEmployee;
				}
			}
			

		


#endregion

 #region Views


		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// Column order and widths for the main grid. Each Guid key follows its title
				// column with width 0, so the key stays in the column set while taking no width.
				var list = new FastColumnList();
				list.Add("Title", 240);
list.Add("EmployeeID", 0);
				list.Add("PersonTitle", 120);
list.Add("PersonID", 0);
				list.Add("EmailAddressTitle", 120);
list.Add("EmailAddressID", 0);
				list.Add("Position", 120);
				list.Add("ApplicationRoleTypeTitle", 120);
list.Add("ApplicationRoleTypeID", 0);
				list.Add("EmployeeIdentification", 120);
				// Width 135, wider than most columns.
				list.Add("ShowInDirectory", 135);
				list.Add("StartDate", 120);
				list.Add("LeftDate", 120);
				list.Add("LeftReason", 120);
				// Width 54 is narrow enough for the Active/Inactive span text.
				list.Add("Active", 54);
				return list;
			}
		}

		public override string GridLabelText
		{
			get
			{
				// The grid form's label text.
				return "Employees";
			}
		}

		public override SortBy GridInitialSort
		{
			get
			{
				// The grid starts sorted by Title, ascending. The For*Form grids call
				// AdjustGridSort only when their InitialSort is null.
				return new SortBy() { PropertyName = "Title", Direction = SortDirection.Ascending };
				
			}
		}

		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			// The base toolbar comes first, and the active filter is inserted into it.
			var items = base.GridTopToolbar();


			// A bool picklist bound to the Active property is placed right after the Search item,
			// labelled "By Active Status" at width 120. The remaining flag and string arguments
			// are passed as listed.
			items.InsertAfter(t => t.Type == ToolbarItemType.Search,
ToolbarItemConfiguration.Picklist(typeof(Galsanex.Common.Admin.Views.ActiveColumnFilter),  "Active", PrimitiveType.Bool,  "By Active Status", 120, false, true, false, true, "true")
			);


			return items;
		}

		public override string EditFormTitle
		{
			get
			{
				// The {{Title}} placeholder puts the record's title into the edit form heading.
				return "Edit Employee: {{Title}}";
			}
		}


		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// OverrideNewFormItems in EmployeeView.cs builds a new list on each get. Adding
				// the tab below therefore does not change the list the new form gets.
				var layout = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields); // Used so the overriden list is the same as the add form.


				// A 95%-wide, 400-high tab container is appended after the shared fields. It holds
				// Notes, mapped EmployeeID→ParentID and SystemClassID→ParentSystemClassID, and the
				// modifiable tab keyed by EmployeeID. AdjustEditForm relies on this tab being
				// present.
				layout.Add(
					new TabConfiguration()
					{
						Size = SizeConfiguration.Anchor95AndHeight(400),
						Items = new List<LayoutFieldConfiguration>()
							{	
		SubviewConfiguration.SimpleAsFit("Notes", typeof(NoteView), "FORPARENT").WithMap("EmployeeID", "ParentID", "SystemClassID", "ParentSystemClassID"),
				GetModifiableTab("EmployeeID")
							}

					});



				return layout;

			}
		}


		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Starts from the new form's extra fields, so edit always loads at least those.
				var additionalDataFields = NewFormAdditionalDataFields;
				var list = additionalDataFields.ToList();

				// Each Contains check keeps names unique. For example, the three new-form names
				// plus these seven give ten entries, and a name already present is not added
				// twice.
				if (!list.Contains("Created")) list.Add("Created");
if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
if (!list.Contains("Modified")) list.Add("Modified");
if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
if (!list.Contains("PersonTitle")) list.Add("PersonTitle");
if (!list.Contains("EmailAddressTitle")) list.Add("EmailAddressTitle");
if (!list.Contains("ApplicationRoleTypeTitle")) list.Add("ApplicationRoleTypeTitle");
				// The result is a new array each time; NewFormAdditionalDataFields is not changed.
				additionalDataFields = list.ToArray();
				return additionalDataFields;
			}
		}

		public override string NewFormTitle
		{
			get
			{
				// The heading shown on the new form.
				return "Add Employee";
			}
		}

		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// Field order for a new record as a flat list.
				return new List<LayoutFieldConfiguration>()
				{ FieldConfiguration.Auto("PersonID"),
				FieldConfiguration.Auto("EmailAddressID"),
				FieldConfiguration.Auto("Title"),
				FieldConfiguration.Auto("Position"),
				FieldConfiguration.Auto("ApplicationRoleTypeID"),
				FieldConfiguration.Auto("EmployeeIdentification"),
				FieldConfiguration.Auto("ShowInDirectory"),
				FieldConfiguration.Auto("StartDate"),
				FieldConfiguration.Auto("LeftDate"),
				FieldConfiguration.Auto("LeftReason"),
				FieldConfiguration.Auto("Active")};
			}
		}


		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				// These values are loaded with the new form even though none of them is a visible
				// field. SystemClassID is read from the computed property.
				return new[] { 
					"EmployeeID", "ParentView", "SystemClassID"
									  };
			}
		}
#endregion
#endregion



#region Nested View Classes

		public partial class NiceView : NiceCrudViewBase<Employee, Employee.Full, Employee.App, Galsanex.Platform.Application.Data.tw_Employee, Guid, NiceView>
		{
#region CRUD Columns

			// Primary Key, Required, and New Entity Field Attributes -------------------------------
			[PrimaryKey]
			[NewValue(NewValue.SpecialValue.NewGuid)]
			[IsRequired()]
			[NiceName("Employee")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Hidden]
			[Disabled]
			public virtual Guid EmployeeID {get;set;}
			
			
			/// <summary>
			/// NiceView repeats the main view's column attributes, so its person picklist behaves
			/// in the same way.
			/// </summary>
			[PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode=PicklistMode.AutoSelectAndSearch, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
			[ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
			[IsRequired()]
			[NiceName("Person")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual Guid PersonID {get;set;}
			
			
			/// <summary>
			/// As in the main view, the email choices are driven by the selected PersonID.
			/// </summary>
			[PicklistField(PicklistName = typeof(PersonEmailAddressPickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = "PersonID")]
			[ForeignKey(typeof(EmailAddress), "Email", "EmailAddressTitle", "Email Address")]
			[NiceName("Email Address")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual Guid? EmailAddressID {get;set;}
			
						
			[NiceName("Title")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(50)]
			[NewValue("")]
			public virtual string Title {get;set;}
			

			[NiceName("Position")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(50)]
			[NewValue("")]
			public virtual string Position {get;set;}
			
			
			/// <summary>
			/// Required role picklist, matching the main view's definition.
			/// </summary>
			[PicklistField(PicklistName = typeof(EmployeeApplicationRoleTypePicklist), Mode = PicklistMode.Dynamic)]
			[ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
			[IsRequired()]
			[NiceName("Role")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual Guid ApplicationRoleTypeID {get;set;}
			
						
			[NiceName("Employee Identification")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(50)]
			[NewValue("")]
			public virtual string EmployeeIdentification {get;set;}
			

			/// <summary>
			/// Defaults to true, as in the main view.
			/// </summary>
			[IsRequired()]
			[NiceName("Show In Employee Directory")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(true)]
			public virtual bool ShowInDirectory {get;set;}
			
			
			[NiceName("Start Date")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[ManagedDate]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
			public virtual DateTime? StartDate {get;set;}
			
			
			[NiceName("Left Date")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[ManagedDate]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
			public virtual DateTime? LeftDate {get;set;}
			

			[NiceName("Left Reason")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(1000)]
			public virtual string LeftReason {get;set;}
			

			/// <summary>
			/// The display strings are HTML spans, as in the main view.
			/// </summary>
			[NiceName("Active")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
			[NewValue(true)]
			public virtual bool Active {get;set;}
			
			
			/// <summary>
			/// Stamped with the system time on creation and disabled.
			/// </summary>
			[IsRequired()]
			[NiceName("Created")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
			[NewValue(NewValue.SpecialValue.SystemNow)]
			public virtual DateTime Created {get;set;}
			
			
			[NiceName("Created By")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual Guid? CreatedBy {get;set;}
			
			
			[IsRequired()]
			[NiceName("Modified")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
			[NewValue(NewValue.SpecialValue.SystemNow)]
			public virtual DateTime Modified {get;set;}
			
			
			[NiceName("Modified By")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual Guid? ModifiedBy {get;set;}
			

			
#endregion

#region Linked Fields
			
			/// <summary>
			/// Unlike the main view's Application Role Type column, this one is labelled "Role".
			/// </summary>
			[DataField]
			[NiceName("Role")]
            [Searchable]
			[Sortable]
			public string ApplicationRoleTypeTitle { get; set; }
			
			/// <summary>
			/// Unlike in the main view, this column is neither searchable nor sortable.
			/// </summary>
			[DataField]
			[NiceName("Email Address")]
			public string EmailAddressTitle { get; set; }
			
			/// <summary>
			/// Searchable and sortable, so portal users can find employees by person name.
			/// </summary>
			[DataField]
			[NiceName("Person")]
			[Searchable]
			[Sortable]
			public string PersonTitle { get; set; }
			
			/// <summary>
			/// This property carries no DataField attribute.
			/// </summary>
			public List<Note.Full> NoteRecords { get; set; }



			/// <summary>
			/// The portal form requests this name field in its DataFields.
			/// </summary>
			[DataField]
			[NiceName("Name")]
			[Searchable]
			[Sortable]
			public string PersonNiceTitle { get; set; }
			/// <summary>
			/// These properties carry no DataField attribute.
			/// </summary>
			public string Firstname { get; set; }
			public string Lastname { get; set; }
			public string Gender { get; set; }
			public Person Person { get; set; }
			public Address Address { get; set; }
			public EmailAddress EmailAddress { get; set; }
			public PhoneNumber PhoneNumber { get; set; }
			public string Extension { get; set; }


			/// <summary>
			/// Same computed, read-only-in-effect value as on the main view. The setter ignores its
			/// input.
			/// </summary>
			[DataField]
			public int SystemClassID { get { return (new Employee()).GetSystemClassId(); } set { } }

	

#endregion


#region NiceCrudView Properies + CRUD States

			/// <summary>
			/// Typed quick-add text maps to Title.
			/// </summary>
			public override string FastStringMapsToPropertyName { get { return "Title"; } }
			
			public override string TitlePropertyName { get { return "Title"; } }
			
			/// <summary>
			/// Message text for a quick add with an empty string.
			/// </summary>
			public override string QuickAddEmptyStringErrorMessage { get { return "Please provide a title."; } }

			public override string QuickSaveMask { get { return "Saving..."; } }

			public override string AddLinkText { get { return "[+] Add new Employee"; } }

			/// <summary>
			/// Points NiceView at EmployeeView as its main view type.
			/// </summary>
			public override Type MainViewType
			{
				get
				{
					return typeof(EmployeeView);
				}
			}

			public override LabelConfiguration GridLabel
			{
				get
				{
					// Reuses the label of MainViewObject's GridForm, so both views show the same
					// grid label.
					return this.MainViewObject.GridForm.Label;
				}
			}

/// <summary>
/// Portal directory state built from a fresh StateConfiguration, not through RunAdjustment. It
/// pairs with ForPortalForm through "FORPORTALFORM".
/// </summary>
public StateConfiguration ForPortal
			{
				get
				{ 
					var nice = new StateConfiguration(); 
					nice.Command = "FORPORTAL";
					nice.LayoutCommand = "FORPORTALFORM";
					// Rows come from Employee.App.GetListForPortal.
					nice.Method = MethodConfiguration.MethodInvoke(typeof(Employee.App), "GetListForPortal");
					return nice;
				}
			}
    
     /// <summary>
     /// Opens PersonView, not an employee view, with the QUICKVIEWPUBLICFORPORTAL command. A
     /// selection is required. The portal grid's first column and double-click both use it.
     /// </summary>
     public ViewLinkConfiguration QuickView { get {  return new ViewLinkConfiguration()  { Label = LabelConfiguration.TextAndIcon("View", "tw-icon-viewlatest"), ViewName = typeof(PersonView), Command = "QUICKVIEWPUBLICFORPORTAL", Selection = SelectionConfiguration.RequiredAndEnableOn() }; } }
    

			public LayoutConfiguration ForPortalForm
			{
				get
				{
					// The whole form is built from scratch here. Nothing comes from the base grid
					// form.
					var form = new FormConfiguration();
					form.LayoutCommand = "FORPORTALFORM";
					// Only these fields are requested. EmployeeID and PersonID are included even
					// though no grid column shows them.
					form.DataFields = new List<string>() { "EmployeeID","PersonID",
																"Title",
																"PersonTitle",
																"Position",
											"PersonNiceTitle", "ApplicationRoleTypeTitle" };
					// A role picklist filters on ApplicationRoleTypeID, drawing from
					// EmployeeUsedApplicationRoleTypePicklist, at width 200. Search follows it.
					form.TopToolbar = new List<ToolbarItemConfiguration>() { 
						ToolbarItemConfiguration.Picklist(typeof(EmployeeUsedApplicationRoleTypePicklist), "ApplicationRoleTypeID", PrimitiveType.Guid, "By Role", 200, true, true, false, true),
						ToolbarItemConfiguration.Search };


												
					// A single grid with checkmarks hidden. Double-click runs QuickView, and the
					// first column is labelled "View".
					form.Items = new List<LayoutFieldConfiguration>()
					{
						new GridConfiguration() { DoubleClickPropertyName = "QuickView", 
                                   HideCheckmarks = true,
								   ColumnSetup = new List<GridColumnConfiguration>() {

                                                GridColumnConfiguration.Simple("QuickView", 50, "View"),
GridColumnConfiguration.Simple("PersonTitle", 200),
GridColumnConfiguration.Simple("Title", 200),
GridColumnConfiguration.Simple("Position", 200),
GridColumnConfiguration.Simple("ApplicationRoleTypeTitle", 200)																							 
									   } }
					};

					// The page size comes from the RecordsPerPagePortalEmployeeDirectory client
					// setting.
					form.BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.OnWithPageSize(ClientSettings.RecordsPerPagePortalEmployeeDirectory.GetValue()) };
								   
					return form;
				}
			}
			


#endregion
			}


#endregion


	
	}
}
