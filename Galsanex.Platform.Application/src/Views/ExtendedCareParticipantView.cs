/*
 * Configures how extended care participant records are listed, created, edited, billed and
 * deactivated in the admin UI. Each property returns a fresh configuration object. State and
 * action configs name a command, a method to run and a layout command that points to a form
 * property such as BillingForm or InvoiceGridForm. The For-Person group starts from the base Grid,
 * New, Edit and Delete configs via RunAdjustment, then renames their commands and toolbar entries
 * so the list can sit under a person. MakeInactive clears Active on the participant and sets each
 * returned signup to "NO_BILLING" inside one read-committed transaction, completing it only when
 * every update succeeded.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Transactions;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;


using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// The generic arguments bind this view to the participant entity, its Full and App types, the
	/// tw_ExtendedCareParticipant table type and a Guid key.
	/// </summary>
	public class ExtendedCareParticipantView : CrudViewBaseSimple <ExtendedCareParticipant, ExtendedCareParticipant.Full,ExtendedCareParticipant.App, tw_ExtendedCareParticipant, System.Guid>
	{
		#region Additional properties

		/// <summary>
		/// Firstname and Lastname sit outside the Fields region. AdjustGridColumns adds them as
		/// grid columns and AdjustGridForm lists them as data fields.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("First name")]
		public string Firstname { get; set; }

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Last name")]
		public string Lastname { get; set; }

		/// <summary>
		/// Although held as a string, the ManagedDate value starts at the current date. BillingForm
		/// sends it with the participant id, and the InvoiceGridForm header prints it as the start
		/// of the billed range.
		/// </summary>
		[DataField]
		[NiceName("Billing Begin Date")]
		[NewValue (NewValue.SpecialValue.CurrentDateGreenwich)]
		[IsRequired]
		[ManagedDate]
		public string BillingBeginDate { get; set; }

		/// <summary>
		/// Used the same way as BillingBeginDate, but as the end of the billed range in the
		/// BillingForm and the invoice header.
		/// </summary>
		[DataField]
		[NiceName("Billing End Date")]
		[NewValue (NewValue.SpecialValue.CurrentDateGreenwich)]
		[IsRequired]
		[ManagedDate]
		public string BillingEndDate { get; set; }

		/// <summary>
		/// Shown as the first column of the invoice grid.
		/// </summary>
		[DataField]
		public string AttendanceType { get; set; }

		/// <summary>
		/// Both occurrence times appear as columns of the invoice grid, one row per occurrence.
		/// </summary>
		[DataField]
		[Sortable]
		[DatetimeDisplay (Display=DatetimeDisplayEnum.Auto)]
		public System.DateTime OccurrenceBeginDateTime { get; set; }

		[DataField]
		[Sortable]
		[DatetimeDisplay (Display=DatetimeDisplayEnum.Auto)]
		public System.DateTime OccurrenceEndDateTime { get; set; }

		/// <summary>
		/// The {{money ...}} template renders these doubles as money in grids. Total, Charge, Fees
		/// and OvertimeCharge are all columns of InvoiceGridForm.
		/// </summary>
		[DataField]
		[TemplateColumnDisplay(TemplateText = "{{money Total}}")]
		public double Total { get; set; }

		[DataField]
		[TemplateColumnDisplay(TemplateText = "{{money Charge}}")]
		public double Charge { get; set; }

		[DataField]
		[TemplateColumnDisplay(TemplateText = "{{money Fees}}")]
		public double Fees { get; set; }

		[DataField]
		[TemplateColumnDisplay(TemplateText = "{{money OvertimeCharge}}")]
		public double OvertimeCharge { get; set; }

		/// <summary>
		/// Nullable, so a record can be neither confirmed nor unconfirmed. MakeInactive reads a
		/// separate "Confirmed" request parameter, not this property.
		/// </summary>
		[DataField]
		public bool? Confirmed { get; set; }



		#endregion // Additional Properties

		#region Additional states and transitions

		/// <summary>
		/// Opens BillingForm for one participant. The lambda fails hard when no id is passed, so
		/// the form never opens without a selected record.
		/// </summary>
		public StateConfiguration Billing
		{
			get
			{
			var config = new StateConfiguration();
			config.Command = "Billing";
			config.Method = MethodConfiguration.LambdaMethod(p =>
			{	// Support transition with one parameter.
				// GetValueOr yields null when the key is missing, which sends control to the
				// exception below.
				Guid? id = p.GetValueOr<Guid?>("ExtendedCareParticipantID",null);
				if (id == null)
					throw new Exception("An ExtendedCareParticipantID was not provided! Please contact technical support.");
				// default(DateTime) is DateTime.MinValue, so BillingBeginTime is always present in
				// the parameters the form receives.
				p.Add("BillingBeginTime", default(DateTime));
				return p;
			});
			config.LayoutCommand = "BillingForm";

			return config;
			}
		}

		/// <summary>
		/// A state whose data comes from ExtendedCareBillingCharges, looked up by name on the App
		/// type. It opens InvoiceGridForm, and its Selection setting requires a selected record,
		/// picking the first one automatically.
		/// </summary>
		public StateConfiguration InvoiceGrid
		{
			get
			{
			var config = new StateConfiguration();
			config.Command = "InvoiceGrid";
			config.LayoutCommand = "InvoiceGridForm";
			config.Method = MethodConfiguration.
				MethodInvoke(typeof(ExtendedCareParticipant.App), "ExtendedCareBillingCharges");
			config.Label = LabelConfiguration.TextAndIcon("How Much?", "tw-icon-money");
			config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
			return config;
			}
		}

		/// <summary>
		/// Calls the same ExtendedCareBillingCharges method as InvoiceGrid, but as an action
		/// limited to ExtendedCareParticipant records. BillingForm's toolbar offers both.
		/// </summary>
		public ActionConfiguration CalculateInvoice
		{
			get
			{
			var actionConfiguration = new ActionConfiguration();
			actionConfiguration.Command = "CalculateInvoice";
			actionConfiguration.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareParticipant.App), "ExtendedCareBillingCharges");
			actionConfiguration.Label = LabelConfiguration.TextAndIcon("How Much?", "tw-icon-money");
			actionConfiguration.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
			actionConfiguration.OperatingOnTypes = new List<Type>
			{
				typeof(ExtendedCareParticipant)
			}; 
			return actionConfiguration;
			}
		}

		/// <summary>
		/// Needs a selected record and uses the delete confirmation. Until the request carries
		/// Confirmed = true, it writes nothing and only returns a warning.
		/// </summary>
		public ActionConfiguration MakeInactive
		{
			get
			{
			var actionConfiguration = new ActionConfiguration();
			actionConfiguration.Command = "MakeInactive";
			actionConfiguration.Label = LabelConfiguration.TextAndIcon("Make Inactive", "tw-icon-delete");
			actionConfiguration.Selection = SelectionConfiguration.IsRequired();
			actionConfiguration.Confirmation = DeleteConfirmation;
			actionConfiguration.Method = MethodConfiguration.LambdaMethod(p =>
			{	// Support transition with new parameter values.
				// Starts as Success. Each update below is added with +=, so a single failure makes
				// the whole result unsuccessful.
				ValidationResultCollection retVal = ValidationResultCollection.Success;
				bool? Confirmed = p.GetValueOr<bool?>("Confirmed", null);
				// The participant update and all signup updates share this scope. If Complete is
				// not reached, disposing the scope rolls all of them back.
				using (TransactionScope ts = TransactionHelper.NewReadCommitted())
				{
					string extraWarnings = "";
					// A missing or false Confirmed counts as not confirmed. In that case the id is
					// never checked and only the warning text is set.
					if (Confirmed.GetValueOrDefault()) 
					{

						Guid? id = p.GetValueOr<Guid?>("ExtendedCareParticipantID", null);
						
						// Without an id, a result keyed to ExtendedCareParticipantID is added and
						// nothing is written.
						if (id == null)
							retVal.AddResult("ExtendedCareParticipantID","No Extended Care Participant Selected");
						else
						{
							// Only Active goes into the dictionary, so the update by id changes
							// that one column to false.
							ParameterDictionary dic = new ParameterDictionary { { "Active", false } };
							retVal += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<ExtendedCareParticipant, tw_ExtendedCareParticipant, ExtendedCareParticipant.Full, Guid, ExtendedCareParticipant.App>.Update(id.Value, dic);                                
							// Fetches the participant's signups with a null second argument. Each
							// one returned gets AttendanceType "NO_BILLING" and is saved, and
							// every save result is folded into retVal.
							PagedResult<ExtendedCareSignup.Full> retval = ExtendedCareSignup.App.GetByExtendedCareParticipantID(id.Value,null);
							foreach (var i in retval)
							{
								i.AttendanceType = "NO_BILLING";
								retVal += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<ExtendedCareSignup, tw_ExtendedCareSignup, ExtendedCareSignup.Full, Guid, ExtendedCareSignup.App>.Update(i);
							}
						}
					}
					else extraWarnings = "Not Confirmed";
					// The question is added only for the not-confirmed path and only when nothing
					// has failed yet, so a real error is never replaced by the prompt.
					if (!string.IsNullOrEmpty(extraWarnings) && retVal.WasSuccessful) retVal.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Severe, Message = "Are you sure you want to deactivate this record?<br/><br/>" + extraWarnings });
					// Skipping Complete on failure undoes the Active change together with any
					// signup updates already made.
					if (retVal.WasSuccessful) ts.Complete();
					return retVal;
				}
			});

			return actionConfiguration;
			}
		}

		/// <summary>
		/// Carries ExtendedCareParticipantID as a data field so that CalculateInvoice and
		/// InvoiceGrid, started from its toolbar, receive the id along with the two billing dates.
		/// </summary>
		public Galsanex.Common.Admin.Views.LayoutConfiguration BillingForm
		{
			get
			{
			var layout = new FormConfiguration();
			layout.LayoutCommand = "BillingForm";
			layout.DataFields = new List<String>()
					{
						"ExtendedCareParticipantID",
						"BillingBeginDate",
						"BillingEndDate"
					};
			layout.Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("ExtendedCareParticipantID"),
						FieldConfiguration.Auto("BillingBeginDate"),
						FieldConfiguration.Auto("BillingEndDate")
					};
			layout.TopToolbar = new List<ToolbarItemConfiguration>
				{
					ToolbarItemConfiguration.Action("Close"),
					ToolbarItemConfiguration.Action("CalculateInvoice"),
					ToolbarItemConfiguration.Action("InvoiceGrid")
				};
			return layout;
			}
		}

		/// <summary>
		/// The two template headers show SumTotal and the billed date range. The grid below gives
		/// each of its ten columns a width of 200. DataFields must list every name the templates
		/// and columns read, including the description fields and SumTotal.
		/// </summary>
		public Galsanex.Common.Admin.Views.LayoutConfiguration InvoiceGridForm
		{
			get
			{
			var layout = new FormConfiguration();
			layout.LayoutCommand = "InvoiceGridForm";
			layout.DataFields = new List<String>()
					{
						"AttendanceType",
						"OccurrenceBeginDateTime",
						"OccurrenceEndDateTime",
						"Charge",
						"Description",
						"OvertimeCharge",
						"OvertimeDescription",
						"Fees",
						"FeesDescription",
						"Total",
						"SumTotal",
						"BillingBeginDate",
						"BillingEndDate"
					};
			// Close leaves the invoice form and GoToReportGenerator is the only other toolbar
			// action.
			layout.TopToolbar = new List<ToolbarItemConfiguration>
				{
					ToolbarItemConfiguration.Action("Close"),
					ToolbarItemConfiguration.Action("GoToReportGenerator")
				};
			layout.Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.TemplateField("<h3 class=\"center\">Total For Time Period: {{money SumTotal}}</h3>"),
						FieldConfiguration.TemplateField("<h3 class=\"center\">{{date BillingBeginDate 'mm/dd/Y'}} - {{date BillingEndDate 'mm/dd/Y'}}</h3>"),
						new GridConfiguration
						{
							ColumnSetup = new List<GridColumnConfiguration>
							{
								GridColumnConfiguration.Simple("AttendanceType",200),
								GridColumnConfiguration.Simple("OccurrenceBeginDateTime",200),
								GridColumnConfiguration.Simple("OccurrenceEndDateTime",200),
								GridColumnConfiguration.Simple("Total",200),
								GridColumnConfiguration.Simple("Charge",200),
								GridColumnConfiguration.Simple("Description",200),
								GridColumnConfiguration.Simple("OvertimeCharge",200),
								GridColumnConfiguration.Simple("OvertimeDescription",200),
								GridColumnConfiguration.Simple("Fees",200),
								GridColumnConfiguration.Simple("FeesDescription",200)
							}
						}
					};
			return layout;
			}
		}

		/// <summary>
		/// Opens PersonView in EDIT mode for the selected row. AdjustEditForm places it in the edit
		/// form's top toolbar.
		/// </summary>
		public Galsanex.Common.Admin.Views.ViewLinkConfiguration EditPerson
		{
			get
			{
			var viewLink = new ViewLinkConfiguration
			{
				ViewName = typeof(PersonView),
				Command = "EDIT",
				Label = LabelConfiguration.TextAndIcon("Edit Person", "tw-icon-edit"),
				Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
			};

			return viewLink;
			}
		}

		#endregion // Additional states and transitions

		#region Views

			/// <summary>
			/// The second insert searches for Firstname, so it only works after the first insert
			/// has run. The resulting order is PersonID, Firstname, Lastname.
			/// </summary>
			public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
			{
					return Columns
						.InsertAfter (x => x.PropertyName == "PersonID", GridColumnConfiguration.Simple ("Firstname", 150))
					 	.InsertAfter (x => x.PropertyName == "Firstname", GridColumnConfiguration.Simple ("Lastname", 150))
						;
			}

			/// <summary>
			/// Builds a new form and keeps only LayoutCommand and BottomToolbar from the incoming
			/// layout. Everything else is replaced, including the sort, which becomes Lastname
			/// ascending here instead of GridInitialSort.
			/// </summary>
			public override Galsanex.Common.Admin.Views.LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
			{
				var result = new FormConfiguration
							{
								LayoutCommand = layout.LayoutCommand,
								BottomToolbar = layout.BottomToolbar,
								DataFields = new List<String>
							{
								"ExtendedCareParticipantID",
								"PersonTitle",
								"PersonID",
								"Firstname",
								"Lastname",
								"Confirmed",
								"Active"
							},
								TopToolbar = new List<ToolbarItemConfiguration> {
						ToolbarItemConfiguration.Action("New"),
						ToolbarItemConfiguration.Action("Edit"),
						ToolbarItemConfiguration.Search,
						ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Bool, "By Active Status", 120)
								},
								Items = new List<LayoutFieldConfiguration>
							{
								new GridConfiguration
								{
									// Double-clicking a row runs Edit. The two id columns have
									// width 0, so they are loaded but not seen.
									DoubleClickPropertyName = "Edit",
									ColumnSetup = new List<GridColumnConfiguration>
									{
										GridColumnConfiguration.Simple ("ExtendedCareParticipantID", 0),
										GridColumnConfiguration.Simple ("PersonID", 0),
										GridColumnConfiguration.Simple("PersonTitle", 100),
										GridColumnConfiguration.Simple ("Lastname", 50),
										GridColumnConfiguration.Simple("Firstname", 50),
										GridColumnConfiguration.Simple ("Active", 25)
									}
								},
							},
								InitialSort = new Galsanex.Common.Lib.Linq.SortBy { PropertyName = "Lastname", Direction = Galsanex.Common.Lib.Linq.SortDirection.Asc },
								ListenForDataChanges = true,
								Label = LabelConfiguration.TextOnly("Extended Care Participants"),
							};

				return result;
			}

			/// <summary>
			/// Builds its list from the new-form items, using OverrideNewFormItems when set. It
			/// then appends a tab with the sessions and signups subviews and the modifiable tab;
			/// the passed Fields are not used.
			/// </summary>
			public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
			{
				var result = (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields));
				result.Add(new TabConfiguration
							{
								Size = SizeConfiguration.Anchor95AndHeight(400),
								Items = new List<LayoutFieldConfiguration>
								{
									SubviewConfiguration.SimpleAsFit ("Sessions Registered For", typeof(ExtendedCareParticipantJoinExtendedCareSessionView), "ForExtendedCareParticipantSubView"),
									SubviewConfiguration.SimpleAsFit ("Signups", typeof(ExtendedCareSignupView), "ForExtendedCareParticipantSubView"),
									GetModifiableTab ("ExtendedCareParticipantID"),
								}
							});
				return result;
			}

			/// <summary>
			/// Inserts EditPerson at index 2 of the top toolbar. It also swaps the PersonID field's
			/// display for the PersonTitle template, so the person's title shows instead of the
			/// Guid.
			/// </summary>
			public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
			{
				layout.TopToolbar.InsertAt (2, ToolbarItemConfiguration.Action ("EditPerson"));
				layout.Items.ChangeBy ("PersonID", x=>(x as FieldConfiguration).WithTemplate("{{PersonTitle}}"));
				return layout;
			}


		#endregion //Views


		#region Fields
		/// <summary>
		/// A new UUID is assigned on creation. The key is hidden and disabled, so users never type
		/// it.
		/// </summary>
		[PrimaryKey]
		[NewValue (NewValue.SpecialValue.UUID)]
		[IsRequired]
		[NiceName("Extended Care Participant")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual System.Guid ExtendedCareParticipantID { get; set; }

		/// <summary>
		/// A just-in-time picklist that displays PersonTitle and has type-ahead turned off. A
		/// person created from the finder returns the title "Lastname, Firstname".
		/// </summary>
		[PicklistField (TurnOffTypeAhead = true, PicklistName = typeof(ExtendedCareParticipantPersonPicklist), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode = PicklistMode.JustInTime, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
		[ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
		[IsRequired]
		[NiceName ("Person")]
		[Sortable]
		[DataField]
		[DoNotEncode]
	    public virtual System.Guid PersonID { get; set; }


		/// <summary>
		/// Display text for PersonID. It drives the default grid sort and the edit form's PersonID
		/// template.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Person")]
		public string PersonTitle { get; set; }

		/// <summary>
		/// Audit fields: Created and Modified default to the current date, and all four are
		/// disabled. EditFormAdditionalDataFields adds them to the edit form's data.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.CurrentDateGreenwich)]
		public virtual System.DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.CurrentDateGreenwich)]
		public virtual System.DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? ModifiedBy { get; set; }
			
		/// <summary>
		/// New records start active. MakeInactive sets this to false, and the grid toolbar's Active
		/// picklist filters on it.
		/// </summary>
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>","unknown")]
		[NewValue(true)]
		public virtual System.Boolean Active { get; set; }

		#endregion  //Fields

			#region filtered by key view

			/// <summary>
			/// Reuses the adjusted Grid state but loads rows through GetByPersonID. It matches the
			/// surrounding record on PersonID.
			/// </summary>
			public virtual Galsanex.Common.Admin.Views.StateConfiguration ForPerson {
				get {
				var config = RunAdjustment(Grid);
					config.Command = "FORPERSON";
					config.LayoutCommand = "FORPERSONFORM";
					config.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareParticipant.App), "GetByPersonID");
				config.OperatingOnTypeMatchPropertyName = "PersonID";
					return config;
				}
			}

			/// <summary>
			/// Adapts the grid form for use inside a person: the PersonTitle column is dropped, and
			/// Delete, Edit and New are redirected to their For-Person versions.
			/// </summary>
			public virtual Galsanex.Common.Admin.Views.LayoutConfiguration ForPersonForm {
				get {
				var layout = RunAdjustment(GridForm);
					layout.LayoutCommand = "FORPERSONFORM";
				layout.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;
					grid.ColumnSetup.RemoveBy("PersonTitle");
					// Delete in the context menu becomes DeleteForPerson, labelled "Remove",
					// matching the DeleteForPerson action.
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
					{
						x.PropertyName = "DeleteForPerson";
						x.Title = "Remove";
						return x;
					});
					grid.DoubleClickPropertyName = "EditForPerson";
					// EditForPerson is inserted before Edit is retitled. The retitle matches only
					// PropertyName "Edit", so the new item keeps its own title.
					grid.ContextMenu.InsertAfter (x => x.PropertyName == "Edit", 
				  		new ContextMenuConfiguration {PropertyName="EditForPerson", Title = "Edit " }); 
					grid.ContextMenu.ChangeBy (x => x.PropertyName == "Edit", x =>{ x.Title = "Edit Relationship to ";return x; });   
					return grid;
				});

					layout.TopToolbar.ChangePropertyName ("New", "NewForPerson");
				// The base sort is applied only when RunAdjustment left none.
				if (layout.InitialSort == null )
					AdjustGridSort(layout);

					layout.TopToolbar.ChangePropertyName ("Delete", "DeleteForPerson");
				layout.Label = LabelConfiguration.TextOnly("Extended Care Participants");
				// The bottom toolbar can be null here, so the check guards RemoveBy.
				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
				// set the focus property to the first focusable field
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
					return layout;
				}						
			}

		/// <summary>
		/// HTML header placed as the first item of NewForPersonForm.
		/// </summary>
		[TemplateField]
		public string NewForPersonTemplate
		{get
			{
				return "<div class='tw-info-header'>Add Extended Care Participant to Person <b>{{#with __view}}{{null}}{{/with}}</b></div>";
			}
		}
		/// <summary>
		/// The New state with only an icon label, routed to NEWFORPERSONFORM.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.StateConfiguration NewForPerson {
				get {
				var config = RunAdjustment(New);
					config.Command = "NEWFORPERSON";
					config.LayoutCommand = "NEWFORPERSONFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
					return config;
				}
			}

			/// <summary>
			/// Starts from the adjusted NewForm. It removes the PersonID field, adds the header
			/// template, and wraps the id field in a horizontal field set that spans 95 percent of
			/// the width.
			/// </summary>
			public virtual Galsanex.Common.Admin.Views.LayoutConfiguration NewForPersonForm {
				get {
				var FormTitleMapping = new ParameterMap("ExtendedCareParticipantTitle", "ExtendedCareParticipantTitle");

				var layout = RunAdjustment(NewForm);
					layout.LayoutCommand = "NEWFORPERSONFORM";
	                  layout.Items.RemoveBy( "PersonID");
					layout.Label.Text = "Add Extended Care Participant to Person";
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));
				layout.Items.ReplaceBy( x => x.PropertyName == "ExtendedCareParticipantID",
				      new FieldSetConfiguration
				  {
					Label = LabelConfiguration.TextOnly("Find an existing Extended Care Participant or create a new one..."),
					Layout = FieldSetLayout.Horizontal,
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("ExtendedCareParticipantID").WithSize(SizeConfiguration.Anchor95)
					}
				});

				// Renames the save-and-continue button to SaveNewAndNew and makes it the Enter key
				// action, so entries can be added one after another.
				layout.TopToolbar.ChangePropertyName ("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");

				layout.FocusPropertyName = FirstFocusableField(layout.Items);
					return layout;
				}
			}

			/// <summary>
			/// The Edit state with only an icon label, routed to EDITFORPERSONFORM.
			/// </summary>
			public virtual Galsanex.Common.Admin.Views.StateConfiguration EditForPerson {
				get {
				var config = RunAdjustment(Edit);
					config.Command = "EDITFORPERSON";
					config.LayoutCommand = "EDITFORPERSONFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
					return config;
				}
			}

			/// <summary>
			/// Removes the PersonID field from the adjusted edit form before choosing the focus
			/// field, so focus never lands on a removed item.
			/// </summary>
			public virtual Galsanex.Common.Admin.Views.LayoutConfiguration EditForPersonForm {
				get {
				var layout = RunAdjustment(EditForm);
					layout.LayoutCommand = "EDITFORPERSONFORM";
					layout.Items.RemoveBy("PersonID");
				  MarkFirstFocusField(layout.Items);
					return layout;
				}
			}

			/// <summary>
			/// The base Delete action renamed to DELETEFORPERSON and labelled "Remove".
			/// ForPersonForm points its toolbar and context menu here.
			/// </summary>
			public virtual Galsanex.Common.Admin.Views.ActionConfiguration DeleteForPerson {
				get {
				var config = RunAdjustment(Delete);
					config.Command = "DELETEFORPERSON";
					config.Label.Text = "Remove";
					return config;
				}
			}

			#endregion

        #region Sorting, Filtering, and Paging
			/// <summary>
			/// Width 0 keeps both ids in the row data without showing them. PersonTitle and Active
			/// are the visible columns.
			/// </summary>
			public override List<GridColumnConfiguration> GridColumns
			{ get 
				{ 
					var columnSetup = new FastColumnList();
					columnSetup.Add("ExtendedCareParticipantID", 0);
					columnSetup.Add("PersonTitle", 120);
					columnSetup.Add("PersonID", 0);
					columnSetup.Add("Active", 54);
					return columnSetup;
				}
			}

			public override string GridLabelText { get { return "Extended Care Participants"; } }
			/// <summary>
			/// Default sort is PersonTitle ascending. AdjustGridForm replaces it with Lastname.
			/// </summary>
			public override SortBy GridInitialSort { get { return new SortBy { PropertyName = "PersonTitle", Direction = SortDirection.Asc }; } }

			/// <summary>
			/// Places the Active status picklist directly after the search phrase box in the base
			/// toolbar.
			/// </summary>
			public override List<ToolbarItemConfiguration> GridTopToolbar()
			{
				var topToolbar = base.GridTopToolbar();
				topToolbar.InsertAfter(t => t.Type == ToolbarItemType.SearchPhrase, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Bool, "By Active Status", 120));
				return topToolbar;

			}

			// This optional function is used by the edit command to set up the edit form only.
			public override string EditFormTitle { get { return "Edit Extended Care Participant"; } }

			/// <summary>
			/// Same shape as AdjustEditFormItems, but both subviews open with the
			/// FOREXTENDEDCAREPARTICIPANT command and carry different titles.
			/// </summary>
			public override List<LayoutFieldConfiguration> EditFormFields
			{ 
				get
				{
						var result = (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields));
						result.Add(new TabConfiguration
							{
								Size = SizeConfiguration.Anchor95AndHeight(400),
								Items = new List<LayoutFieldConfiguration>
								{
									SubviewConfiguration.SimpleAsFit ("Extended Care Sessions in this Extended Care Participant", typeof(ExtendedCareParticipantJoinExtendedCareSessionView), "FOREXTENDEDCAREPARTICIPANT"),
									SubviewConfiguration.SimpleAsFit ("Extended Care Signups", typeof(ExtendedCareSignupView), "FOREXTENDEDCAREPARTICIPANT"),
									GetModifiableTab ("ExtendedCareParticipantID"),
								}
							});
						return result;
				}
			}

			/* OPTIONAL:  One can define additional properties on the edit view.  You must explicity add the additional data fields if it's not
			 * part of the tab or the form itself.  This allows for additional items to be stored in the view's data.
			 */
			public override string[] EditFormAdditionalDataFields
			{
				// Copies the new-form fields and adds each audit field and PersonTitle only when
				// absent, so no name appears twice. For example, {"ExtendedCareParticipantID"}
				// grows to six names.
				get 
				{
					string[] retVal = NewFormAdditionalDataFields;
					List<string> listRetVal = retVal.ToList();
					if (!listRetVal.Contains("Created")) listRetVal.Add("Created");
					if (!listRetVal.Contains("CreatedBy")) listRetVal.Add("CreatedBy");
					if (!listRetVal.Contains("Modified")) listRetVal.Add("Modified");
					if (!listRetVal.Contains("ModifiedBy")) listRetVal.Add("ModifiedBy");
					if (!listRetVal.Contains("PersonTitle")) listRetVal.Add("PersonTitle");
					retVal = listRetVal.ToArray();
					return retVal;
				}
			}

			// This optional function is used by the New command to set up the new form only.
			public override string NewFormTitle { get { return "Add Extended Care Participant"; } }
			// This function is the only thing you have to override on the new form, the rest are optional.
			public override List<LayoutFieldConfiguration> NewFormFields
			{
				// PersonID and Active are the only input fields. The edit form items are also
				// built from this list.
				get
				{
					return new List<LayoutFieldConfiguration>{
						FieldConfiguration.Auto("PersonID"),
						FieldConfiguration.Auto("Active")
						 };
				}
			}

			// This optional function is used by the New command to set up any additional data fields that views 
			// may need beyond the simple form fields.
			public override string[] NewFormAdditionalDataFields
			{
				// Carries the UUID assigned on creation in the form's data, even though no visible
				// field shows it.
				get
				{
					return new string[] {    "ExtendedCareParticipantID" };
				}
			}

			#endregion // Sorting, Filtering, and Paging

	}


}
