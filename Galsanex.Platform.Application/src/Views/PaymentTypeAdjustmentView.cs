/*
 * Defines the grid, form and action settings for payment type adjustment records. Attributes on
 * the properties declare each column's label, key, foreign-key and picklist behaviour, and the
 * overrides at the end set the base grid columns, sort and new/edit form fields. Two mirrored
 * families of states, ForPerson and ForPayment, each take the base Grid, GridForm, New, NewForm,
 * Edit, EditForm and Delete configurations through RunAdjustment and then rename their commands.
 * They also remove the field of the record the grid is filtered by. Within a family, each state's
 * LayoutCommand names its form, and the grid's toolbar and context menu refer to the New, Edit and
 * Delete states by property name, so renaming one of those properties breaks the link.
 */
namespace Galsanex.Platform.Application.Views
{
	using System.Collections.Generic;
	using System.Data.Linq.Mapping;
	using System.Linq;
	using Galsanex.Common.Admin.Views;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Application;
	using Galsanex.Common.Lib.Linq;
	using DisplayName = Galsanex.Common.Admin.Views.NiceNameAttribute;
	
	/// <summary>
	/// The last type argument, System.Guid, matches the type of the PaymentTypeAdjustmentID key
	/// declared below.
	/// </summary>
	public class PaymentTypeAdjustmentView : CrudViewBaseSimple<PaymentTypeAdjustment, PaymentTypeAdjustment.Full, PaymentTypeAdjustment.App, Galsanex.Platform.Application.Data.tw_PaymentTypeAdjustment, System.Guid>
	{        
		//Property Definitions
		[PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid),IsRequired]
        [NiceName("Payment Type Adjustment"),Sortable, DataField, DoNotEncode]
        [Hidden, Disabled]
        public virtual System.Guid PaymentTypeAdjustmentID { get; set; }
        
        /// <summary>
        /// The ForeignKey arguments link this ID to Payment and to the PaymentTitle property below,
        /// which holds the readable text. The picklist lets the user either select an existing
        /// payment or create one.
        /// </summary>
        [PicklistField(PicklistName= typeof(Payment.PaymentPickList), Mode = PicklistMode.SelectOrCreate)]
		[ForeignKey(typeof(Payment), "PaymentType","PaymentTitle", "Payment"),IsRequired]
        [NiceName("Payment"),Sortable, DataField, DoNotEncode]
        public virtual System.Guid PaymentID { get; set; }
        
        /// <summary>
        /// Display text for PaymentID. The edit form lists it as additional data, and the
        /// ForPayment grid drops this column.
        /// </summary>
        [NiceName("Payment"),Sortable, DataField, Searchable]
        public string PaymentTitle { get; set; }
        
        [IsRequired]
        [NiceName("Adjustment Amount"),Sortable, DataField, DoNotEncode]
        public virtual decimal AdjustmentAmount { get; set; }
        
        /// <summary>
        /// Nullable and not marked IsRequired, so an adjustment can be saved without an approving
        /// person. ApprovedByPersonTitle below is its display text.
        /// </summary>
        [PicklistField(PicklistName= typeof(Person.PersonPickList), Mode = PicklistMode.SelectOrCreate)]
		[ForeignKey(typeof(Person), "Title","ApprovedByPersonTitle", "Approved By Person"),NiceName("Approved By Person"),Sortable, DataField, DoNotEncode]
        public virtual System.Nullable<System.Guid> ApprovedByPersonID { get; set; }
        
        [NiceName("Approved By Person"),Sortable, DataField, Searchable]
        public string ApprovedByPersonTitle { get; set; }

        [NiceName("Approved By Other"),Sortable, DataField, DoNotEncode, Searchable]
        public virtual string ApprovedByOther { get; set; }

        [NiceName("Reason"),Sortable, DataField, DoNotEncode, Searchable]
        public virtual string Reason { get; set; }

        [NiceName("Comments"), DataField, DoNotEncode, Searchable]
        public virtual string Comments { get; set; }
        
        /// <summary>
        /// Filled with the current time when a record is created, and disabled so the user cannot
        /// change it.
        /// </summary>
        [IsRequired, NiceName("Created"),Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Created { get; set; }
        
        [NiceName("Created By"),Sortable, DataField, DoNotEncode, Disabled]
        public virtual System.Nullable<System.Guid> CreatedBy { get; set; }
        
        /// <summary>
        /// Like Created, set to the current time on a new record, but displayed with both date and
        /// time.
        /// </summary>
        [IsRequired, NiceName("Modified"),Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime), NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Modified { get; set; }
        
        [NiceName("Modified By"),Sortable, DataField, DoNotEncode, Disabled]
        public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }
		
		//Grid configurations for "ForPerson"
		public virtual StateConfiguration ForPerson
		{
			get
			{
				// Starts from the base grid state. The command strings set next must match the
				// ForPersonForm layout, which uses the same "FORPERSONFORM" value.
				StateConfiguration config = RunAdjustment(Grid);
				config.Command = "FORPERSON";
				config.LayoutCommand = "FORPERSONFORM";
				
				// Rows come from PaymentTypeAdjustment.App.GetByApprovedByPersonID, matched on
				// ApprovedByPersonID. The compiler does not check the method name string.
				config.Method = MethodConfiguration.MethodInvoke(typeof(PaymentTypeAdjustment.App), "GetByApprovedByPersonID");
				config.OperatingOnTypeMatchPropertyName = "ApprovedByPersonID";
				
				return config;
			}
		}
		
		[TemplateField]
			public string NewForPersonTemplate
			{
				get
				{
				
				// The {{#with __view}} block shows the context view's Title inside the header. The
				// payment variant uses PaymentType instead.
				return "<div class='tw-info-header'>Add Payment Type Adjustment to Person <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
				}
			}

		//Setup of layout for "ForPersonForm"
		public virtual LayoutConfiguration ForPersonForm
		{
			get
			{
				var layout = RunAdjustment(GridForm);

				layout.LayoutCommand = "FORPERSONFORM";
				
				// Reworks each grid item in the layout. The approving person column is dropped,
				// and every menu and double-click target is redirected to the per-person states.
				layout.Items.ChangeBy(
				a => a is GridConfiguration, 
				a => 
				{
					var grid = a as GridConfiguration;
					grid.ColumnSetup.RemoveBy("ApprovedByPersonTitle");
					
					// Delete in the context menu is pointed at DeleteForPerson and titled
					// "Remove", matching the label that DeleteForPerson sets.
					grid.ContextMenu.ChangeBy(x=>x.PropertyName == "Delete", x=> { x.PropertyName = "DeleteForPerson"; x.Title = "Remove"; return x;});
			
					
					grid.DoubleClickPropertyName = "EditForPerson";
					// Both edit entries remain. The new one opens EditForPerson, as a double-click
					// does, and the next line only retitles the original Edit entry.
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration{ PropertyName = "EditForPerson", Title = "Edit "});
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to ";  return x;});
					
					return grid;
				});
				
				layout.TopToolbar.ChangePropertyName("New", "NewForPerson");
				
				// The base sort adjustment is applied only when GridForm produced no initial sort,
				// so an existing sort is kept.
				if (layout.InitialSort == null)
					AdjustGridSort(layout);
				
				
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");
				
				
				layout.Label = LabelConfiguration.TextOnly("Payment Type Adjustments");
				
				// The bottom toolbar can be null, so the "Tree" entry is removed only when a
				// toolbar exists.
				if (layout.BottomToolbar != null)
					layout.BottomToolbar.RemoveBy("Tree");

				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}
		
		
		public virtual StateConfiguration NewForPerson
		{
			get
			{
				StateConfiguration config = RunAdjustment(New);
				config.Command = "NEWFORPERSON";
				config.LayoutCommand = "NEWFORPERSONFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return config;
			}
		}

		//Setup of layout for "NewForPerson"
		public virtual LayoutConfiguration NewForPersonForm
		{
			
			get
			{
				LayoutConfiguration layout = RunAdjustment(NewForm);
				// Starts from the base new form, removes the approving person field and puts the
				// header template first.
				ParameterMap _parames = new ParameterMap("PaymentTypeAdjustmentTitle", "PaymentTypeAdjustmentTitle");
				layout.LayoutCommand = "NEWFORPERSONFORM";
				layout.Items.RemoveBy("ApprovedByPersonID");
	
				layout.Label.Text = "Add Payment Type Adjustment to Person";
				// Inserting at index 0 places the NewForPersonTemplate header above every other
				// item.
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));
					
					// The key field is wrapped in a fit-vertical fieldset with its own label, and
					// the field is sized with Anchor95.
					layout.Items.ReplaceBy(x => x.PropertyName == "PaymentTypeAdjustmentID",new FieldSetConfiguration
		
					{
						Label = LabelConfiguration.TextOnly("Find an existing Payment Type Adjustment or create a new one..."),
						Layout = FieldSetLayout.FitVertical,
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.Auto("PaymentTypeAdjustmentID").WithSize(SizeConfiguration.Anchor95)
						}
					});
					
				// The save-and-continue button becomes SaveNewAndNew, and pressing Enter triggers
				// the same command.
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}
		public virtual StateConfiguration EditForPerson
		{
			get
			{
				StateConfiguration config = RunAdjustment(Edit);
				config.Command = "EDITFORPERSON";
				config.LayoutCommand = "EDITFORPERSONFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return config;
			}
		}

		//Setup of layout for "EditForPerson"
		public virtual LayoutConfiguration EditForPersonForm
		{
			
			get
			{
				LayoutConfiguration layout = RunAdjustment(EditForm);
				
				layout.LayoutCommand = "EDITFORPERSONFORM";
				
				// The approving person field is removed from the edit form, just as it is on the
				// new form.
				layout.Items.RemoveBy("ApprovedByPersonID");
				
				MarkFirstFocusField(layout.Items);
				return layout;
			}
		}
		
		public virtual ActionConfiguration DeleteForPerson
		{
			get
			{
				// Uses the base delete action under the "DELETEFORPERSON" command, which the
				// ForPersonForm toolbar and context menu point to.
				ActionConfiguration config = RunAdjustment(Delete);
				config.Command = "DELETEFORPERSON";
				config.Label.Text = "Remove";
				return config;		
			}
		}
		
		//Grid configurations for "ForPayment"
		public virtual StateConfiguration ForPayment
		{
			get
			{
				// Same pattern as ForPerson, but rows are loaded by PaymentID through
				// GetByPaymentID.
				StateConfiguration config = RunAdjustment(Grid);
				config.Command = "FORPAYMENT";
				config.LayoutCommand = "FORPAYMENTFORM";
				
				config.Method = MethodConfiguration.MethodInvoke(typeof(PaymentTypeAdjustment.App), "GetByPaymentID");
				config.OperatingOnTypeMatchPropertyName = "PaymentID";
				
				return config;
			}
		}
		
		[TemplateField]
			public string NewForPaymentTemplate
			{
				get
				{
				
				return "<div class='tw-info-header'>Add Payment Type Adjustment to Payment <b>{{#with __view}}{{PaymentType}}{{/with}}</b></div>";
				}
			}

		//Setup of layout for "ForPaymentForm"
		public virtual LayoutConfiguration ForPaymentForm
		{
			get
			{
				var layout = RunAdjustment(GridForm);

				layout.LayoutCommand = "FORPAYMENTFORM";
				
				layout.Items.ChangeBy(
				a => a is GridConfiguration, 
				a => 
				{
					var grid = a as GridConfiguration;
					// The PaymentTitle column is removed, and delete, edit and double-click are
					// redirected to the ForPayment states.
					grid.ColumnSetup.RemoveBy("PaymentTitle");
					
					grid.ContextMenu.ChangeBy(x=>x.PropertyName == "Delete", x=> { x.PropertyName = "DeleteForPayment"; x.Title = "Remove"; return x;});
			
					
					grid.DoubleClickPropertyName = "EditForPayment";
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration{ PropertyName = "EditForPayment", Title = "Edit "});
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to ";  return x;});
					
					return grid;
				});
				
				layout.TopToolbar.ChangePropertyName("New", "NewForPayment");
				
				if (layout.InitialSort == null)
					AdjustGridSort(layout);
				
				
				// The toolbar's Delete entry is renamed to DeleteForPayment, in step with the
				// context menu change above.
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPayment");
				
				
				layout.Label = LabelConfiguration.TextOnly("Payment Type Adjustments");
				
				if (layout.BottomToolbar != null)
					layout.BottomToolbar.RemoveBy("Tree");

				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		public virtual StateConfiguration NewForPayment
		{
			get
			{
				StateConfiguration config = RunAdjustment(New);
				config.Command = "NEWFORPAYMENT";
				config.LayoutCommand = "NEWFORPAYMENTFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return config;
			}
		}

		//Setup of layout for "NewForPayment"
		public virtual LayoutConfiguration NewForPaymentForm
		{
			
			get
			{
				// Mirrors NewForPersonForm, except that PaymentID is removed and the
				// NewForPaymentTemplate header is used.
				LayoutConfiguration layout = RunAdjustment(NewForm);
				ParameterMap _parames = new ParameterMap("PaymentTypeAdjustmentTitle", "PaymentTypeAdjustmentTitle");
				layout.LayoutCommand = "NEWFORPAYMENTFORM";
				layout.Items.RemoveBy("PaymentID");
	
				layout.Label.Text = "Add Payment Type Adjustment to Payment";
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPaymentTemplate"));
					
					layout.Items.ReplaceBy(x => x.PropertyName == "PaymentTypeAdjustmentID",new FieldSetConfiguration
		
					{
						Label = LabelConfiguration.TextOnly("Find an existing Payment Type Adjustment or create a new one..."),
						Layout = FieldSetLayout.FitVertical,
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.Auto("PaymentTypeAdjustmentID").WithSize(SizeConfiguration.Anchor95)
						}
					});
					
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}
		public virtual StateConfiguration EditForPayment
		{
			get
			{
				StateConfiguration config = RunAdjustment(Edit);
				config.Command = "EDITFORPAYMENT";
				config.LayoutCommand = "EDITFORPAYMENTFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return config;
			}
		}

		//Setup of layout for "EditForPayment"
		public virtual LayoutConfiguration EditForPaymentForm
		{
			
			get
			{
				// Mirrors EditForPersonForm, except that PaymentID is the field removed.
				LayoutConfiguration layout = RunAdjustment(EditForm);
				
				layout.LayoutCommand = "EDITFORPAYMENTFORM";
				
				layout.Items.RemoveBy("PaymentID");
				
				MarkFirstFocusField(layout.Items);
				return layout;
			}
		}
		
		public virtual ActionConfiguration DeleteForPayment
		{
			get
			{
				// Delete action for the payment grid, labelled "Remove".
				ActionConfiguration config = RunAdjustment(Delete);
				config.Command = "DELETEFORPAYMENT";
				config.Label.Text = "Remove";
				return config;		
			}
		}
		
		//Grid columns for initial state
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				
				// The three ID columns get width 0, while the title and value columns get 120
				// each.
				var list = new FastColumnList();
				list.Add("PaymentTypeAdjustmentID", 0);
				list.Add("PaymentTitle", 120);
				list.Add("PaymentID", 0);
				list.Add("AdjustmentAmount", 120);
				list.Add("ApprovedByPersonTitle", 120);
				list.Add("ApprovedByPersonID", 0);
				list.Add("ApprovedByOther", 120);
				list.Add("Reason", 120);
				list.Add("Comments", 120);
				
				return list;
			}
		}

		public override string GridLabelText
		{
			get
			{
				return "Payment Type Adjustments";
			}
		}
		
		//Initial Sort
		public override SortBy GridInitialSort
		{
			get
			{
				// Sorts by payment title in ascending order.
				return new SortBy { PropertyName = "PaymentTitle", Direction = SortDirection.Ascending };
			}
		}
		
		
		
		
		//Edit Form

		public override string EditFormTitle
		{
			get
			{
				return "Edit Payment Type Adjustment";
			}
		}
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// Reuses the new form's fields: OverrideNewFormItems when set, otherwise the
				// adjusted NewFormFields. It then appends a modifiable fieldset for the key.
				var fieldset = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				
				fieldset.Add(GetModifiableFieldset("PaymentTypeAdjustmentID"));
				return fieldset;
			}
		}
		
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Extends the new form's list, which holds only PaymentTypeAdjustmentID, with the
				// four audit fields and the two title fields. Each name is added only if missing,
				// so the result here is seven names: PaymentTypeAdjustmentID, Created, CreatedBy,
				// Modified, ModifiedBy, PaymentTitle, ApprovedByPersonTitle.
				string[] originalResult = NewFormAdditionalDataFields;
				
				var set = originalResult.ToList();
				if (!set.Contains("Created"))
					set.Add("Created");
					
				if (!set.Contains("CreatedBy"))
					set.Add("CreatedBy");
					
				if (!set.Contains("Modified"))
					set.Add("Modified");
					
				if (!set.Contains("ModifiedBy"))
					set.Add("ModifiedBy");
					
				if (!set.Contains("PaymentTitle"))
					set.Add("PaymentTitle");
					
				if (!set.Contains("ApprovedByPersonTitle"))
					set.Add("ApprovedByPersonTitle");
					
				originalResult = set.ToArray();
				
				return originalResult;
			}
		}

		//New Form

		public override string NewFormTitle
		{
			get
			{
				return "Add Payment Type Adjustment";
			}
		}
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// Six editable fields. The key, the title fields and the audit fields are left
				// out, and the edit form builds on this same list.
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("PaymentID"), 	FieldConfiguration.Auto("AdjustmentAmount"),
					
					FieldConfiguration.Auto("ApprovedByPersonID"), 	FieldConfiguration.Auto("ApprovedByOther"), 	FieldConfiguration.Auto("Reason"), 	FieldConfiguration.Auto("Comments")
					
				};
			}
		}
		
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				// The key is the only additional data field for new forms.
				// EditFormAdditionalDataFields starts from this array.
				return new string[]{"PaymentTypeAdjustmentID"};
			}
		}
	}
}
