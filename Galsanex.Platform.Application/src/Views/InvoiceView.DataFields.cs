/*
 * Defines one part of the CRUD view over invoices. It has hooks that take a state or layout
 * object, change it and return it: one builds a new invoice for a family, and two adjust the
 * toolbar for the family forms. It also has a state and form that open a transaction detail and
 * switch between two panels by its HasInvoice value. The rest are invoice properties whose
 * attributes mark each one as required, searchable or sortable, and set its length limit, display
 * template or starting value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using System.Web;
using Galsanex.Common.Lib.Security;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application.Views
{
public partial class InvoiceView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<Invoice, Invoice.Full, Invoice.App, Galsanex.Platform.Application.Data.tw_Invoice, Guid>
{
	/// <summary>
	/// Builds nothing when called. It swaps the state's Method for a lambda and returns the same
	/// state object, so the invoice is built later, when the framework invokes that method with its
	/// parameter bag.
	/// </summary>
	public StateConfiguration ChangeNewForFamily(StateConfiguration state)
	{
		state.Method = MethodConfiguration.LambdaMethod(p =>
					{
						// A missing FamilyID and an explicit null both give no value here, and
						// both end in the exception below, before any family lookup runs.
						var familyID = p.GetValueOr<Guid?>("FamilyID");
						if(!familyID.HasValue)
							throw new Exception("Unable to find Family Record");
						// The full family is loaded so its FamilyMembers can be scanned for the
						// member flagged Default.
						var family = Family.App.GetFull(familyID.Value);
						// The ad hoc invoice comes from Invoice.App, and the rest of the lambda
						// only fills in fields on it.
						var invoice = Invoice.App.NewAdHoc();
						invoice.FamilyID = familyID;
						//set the person off of the first family member who is default
						invoice.OwnerID = family.FamilyMembers.Where(x=>x.Default).Select(x=>x.PersonID).FirstOrDefault();
						// If no member is flagged Default, FirstOrDefault gives OwnerID the
						// default Guid, and whatever Get returns for that value decides whether
						// the person fields below are filled.
						var person = Person.App.Get(invoice.OwnerID);
						// Without a person, the invoice keeps only FamilyID and OwnerID from this
						// lambda: no title, PersonID, address or payment plan is set.
						if(person != null)
						{
							// PersonTitle is copied onto the invoice as text when the invoice is
							// built; later edits to the person do not change it here.
							invoice.PersonTitle = Person.App.GetTitle(person);
							// PersonID mirrors OwnerID, so both point to the same default family
							// member.
							invoice.PersonID = invoice.OwnerID;
							//owner id is the primary key of person
							invoice.OwnerSystemClassID = new Person().GetSystemClassId();
							// Only the person's default address is used; if there is none,
							// AddressID is left as NewAdHoc set it.
							var address = Address.App.GetDefaultForParent(person.PersonID);
							if(address != null)
								invoice.AddressID = address.AddressID;

							// Only active plans of the family are counted. With one active plan
							// its id is set; with zero or, say, two active plans, PaymentPlanID is
							// left for the user to choose.
							var paymentPlans = PaymentPlan.App.GetByFamilyID(familyID.Value).Where(x=>x.Active).ToList();
							if(paymentPlans.Count == 1) ///let's just set it here if there is only one
								invoice.PaymentPlanID = paymentPlans.Select(x=>x.PaymentPlanID).FirstOrDefault();
						}


						// Whatever this lambda returns is what the state hands on as the new
						// record.
						return invoice;
	        		}
				);
		// Returning the same instance lets these adjusters be chained on one state.
		return state;
	}

	/// <summary>
	/// Places the SaveNewAndContinue action just before the toolbar item whose PropertyName is
	/// "Close", so it sits to the left of Close rather than at the end.
	/// </summary>
	public LayoutConfiguration ChangeNewForFamilyForm(LayoutConfiguration layout)
	{
		layout.TopToolbar.InsertBefore(x => x.PropertyName == "Close", ToolbarItemConfiguration.Action("SaveNewAndContinue"));
		return layout;
	}

	/// <summary>
	/// Removes the existing TypeCode item before appending a TypeCode picklist, so the toolbar is
	/// left with one TypeCode entry instead of two.
	/// </summary>
	public LayoutConfiguration ChangeForFamilyForm(LayoutConfiguration layout)
	{
		layout.TopToolbar.RemoveBy("TypeCode");
		// Add appends, so the picklist and then the SplitInvoiceForFamily action land after every
		// item already on the toolbar, in that order.
		layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(InvoiceTypeCodePickList), "TypeCode", PrimitiveType.String, "Invoice Type", 100, true, true, false, true, "Client"));
		layout.TopToolbar.Add(ToolbarItemConfiguration.Action("SplitInvoiceForFamily"));
		return layout;
	}

			/// <summary>
			/// Each get builds a fresh state from RunAdjustment(this.Grid), so changes made to a
			/// returned object do not carry over to the next read.
			/// </summary>
			public StateConfiguration ForTransactionDetail
		{
			get
			{
				var state = RunAdjustment(this.Grid);
				state.Command = "ForTransactionDetail";
				state.LayoutCommand = "ForTransactionDetailForm";
				// The record loaded is a transaction detail, fetched through
				// TransactionDetail.App.GetFull, not an invoice; the invoice panels are then
				// chosen by that record's HasInvoice value.
				state.Method = MethodConfiguration.MethodInvoke(typeof(TransactionDetail.App), "GetFull");
				// Pairs the TransactionDetailID parameter with PrimaryKeyID, which links the
				// incoming key to the GetFull call.
				state.ParameterMapping = new ParameterMap("TransactionDetailID", "PrimaryKeyID");

				// The state is marked as working on TransactionDetail records, matched through
				// their TransactionDetailID property.
				state.OperatingOnTypeMatchPropertyName = "TransactionDetailID";
				state.OperatingOnTypes = new List<Type>() { typeof(TransactionDetail) };
				
				return state;
			}
		}

	/// <summary>
	/// Virtual so a subclass can supply another form. A new FormConfiguration is built on every
	/// get.
	/// </summary>
	public virtual LayoutConfiguration ForTransactionDetailForm
	{
		get
		{
				// The data fields are the grid's fields plus HasInvoice and TransactionDetailID,
				// so the value both field sets test and the detail key are in the form's data.
				// ListenForDataChanges lets the panels react when that data changes.
				var ret = new FormConfiguration()
				      {
				           LayoutCommand = "ForTransactionDetailForm",
			             	   DataFields = OverrideGridDataFields
			             		.AddTo("HasInvoice")
				   		.AddTo("TransactionDetailID"),

			   		   	ListenForDataChanges = true,
					   	Items = new List<LayoutFieldConfiguration>()
					   	{
						   	new FieldSetConfiguration()
						   	{
						   		// The first panel, the ForTransactionDetailWith subview, shows
						   		// when HasInvoice equals true. The second panel, the
						   		// ForTransactionDetailWithout button, shows when it equals false,
						   		// so a true or false value selects exactly one panel.
						   		Items = new List<LayoutFieldConfiguration>() 
						   		{
						   			SubviewConfiguration.SimpleAsFit("", typeof(InvoiceView), 
						   				                   "ForTransactionDetailWith")
						   		},
						   		DataAwareness = new DataAwareChangeConfiguration()
						   							{
						   								PropertyName = "HasInvoice",
						   								Type = DataAwareChangeTypeEnum.ValueIsEqualTo,
						   								Value = true
						   							}
				   			},
						   	new FieldSetConfiguration()
						   	{
						   		Items = new List<LayoutFieldConfiguration>()
						   		{
									FieldConfiguration.Button("ForTransactionDetailWithout")
						   		},
						   		DataAwareness = new DataAwareChangeConfiguration()
						   							{
						   								PropertyName = "HasInvoice",
						   								Type = DataAwareChangeTypeEnum.ValueIsEqualTo,
						   								Value = false
						   							}
				   			},

						  


					   	}	
					
				   };
				     
				     
				     
				// The caller gets its own new form object.
				return ret;
			}
		}
	
		   
        #region properties

           /// <summary>
           /// The key is a new Guid for each new record and is hidden and disabled, so users never
           /// enter or edit it.
           /// </summary>
           [PrimaryKey]
            [NewValue(NewValue.SpecialValue.NewGuid)]
            [IsRequired]
           [Galsanex.Common.Admin.Views.NiceName("Invoice")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual System.Guid InvoiceID { get; set; }
        
           /// <summary>
           /// Starts as an empty string and is capped at 100 characters; it is searchable, unlike
           /// ExternalInvoiceNumber.
           /// </summary>
           [Searchable]
           [NiceName("Invoice Number")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(100)]
            public virtual System.String  InvoiceNumber { get; set; }
        
           /// <summary>
           /// Has no length limit or starting value and is not searchable.
           /// </summary>
           [NiceName("External Invoice Number")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.String  ExternalInvoiceNumber { get; set; }
        
           [Searchable]
           [NiceName("Purchase Order Number")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(50)]
            public virtual System.String  PurchaseOrderNumber { get; set; }
        
            /// <summary>
            /// Required. Together with OwnerSystemClassID it names the owner record, and
            /// ChangeNewForFamily sets both.
            /// </summary>
            [IsRequired]
           [Galsanex.Common.Admin.Views.NiceName("Owner")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid OwnerID { get; set; }
        
	        /// <summary>
	        /// Chosen from a dropdown picklist and tied to SystemClass, whose Title fills
	        /// OwnerSystemClassTitle.
	        /// </summary>
	        [PicklistField(PicklistName = typeof(InvoiceOwnerSystemClassIDPickList), Mode = PicklistMode.DropDown)]
            [ForeignKey(typeof(Galsanex.Platform.Application.SystemClass), "Title", "OwnerSystemClassTitle", "OwnerSystemClass")]
            [IsRequired]
            [Galsanex.Common.Admin.Views.NiceName("Owner System Class")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Int32 OwnerSystemClassID { get; set; }
        
            /// <summary>
            /// Not virtual and carries no DoNotEncode. It holds the title named by the ForeignKey
            /// on OwnerSystemClassID, for display, search and sorting.
            /// </summary>
            [DataField]
            [Sortable]
            [Searchable]
            [NiceName("Owner System Class")]
            public string OwnerSystemClassTitle { get; set; }
        
           [Searchable]
           [NiceName("Owner Description")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(1000)]
            public virtual System.String  OwnerDescription { get; set; }
        
           [NiceName("Terms")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.String  Terms { get; set; }
        
            /// <summary>
            /// Shipping amount, the two tax amounts and the subtotal all start at 0 and are shown
            /// through the money template.
            /// </summary>
            [NiceName("Shipping Amount")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [TemplateColumnDisplay(TemplateText = "{{money ShippingAmount}}")]
            [NewValue(0)]
            public virtual System.Decimal  ShippingAmount { get; set; }
        
            [NiceName("Tax Amount1")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [TemplateColumnDisplay(TemplateText = "{{money TaxAmount1}}")]
            [NewValue(0)]
            public virtual System.Decimal  TaxAmount1 { get; set; }
        
            [NiceName("Tax Amount2")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [TemplateColumnDisplay(TemplateText = "{{money TaxAmount2}}")]
            [NewValue(0)]
            public virtual System.Decimal  TaxAmount2 { get; set; }
        
            [NiceName("Sub Total")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [TemplateColumnDisplay(TemplateText = "{{money SubTotal}}")]
            [NewValue(0)]
            public virtual System.Decimal  SubTotal { get; set; }
        
            /// <summary>
            /// Amount is the only money field here marked as required.
            /// </summary>
            [IsRequired]
            [Galsanex.Common.Admin.Views.NiceName("Amount")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
            [NewValue(0)]
            public virtual System.Decimal  Amount { get; set; }
        
            [NiceName("Deleted")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes","No","unknown")]
            [NewValue(false)]
            public virtual System.Boolean  Deleted { get; set; }
        
            /// <summary>
            /// The date is held as a string, not a DateTime, and marked ManagedDate. It starts at
            /// now and is shown as a short date.
            /// </summary>
            [IsRequired]
           [Searchable]
            [NiceName("Invoice Date", "The date that the invoice was created, Most of the time this is just TODAY")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [ManagedDate]
            [NewValue(NewValue.SpecialValue.Now)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDate)]
            public virtual System.String  InvoiceDate { get; set; }
        
            /// <summary>
            /// Starts at now like InvoiceDate, so a new invoice is due on the day it is created
            /// unless the user changes it.
            /// </summary>
            [IsRequired]
           [Searchable]
            [NiceName("Due Date")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [ManagedDate]
            [NewValue(NewValue.SpecialValue.Now)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDate)]
            public virtual System.String  DueDate { get; set; }
        
            /// <summary>
            /// Has no starting value, so a new invoice starts with no reminder date.
            /// </summary>
            [Searchable]
           [NiceName("Last Reminded Date")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDate)]
            [ManagedDate]
            public virtual System.String  LastRemindedDate { get; set; }
        
            /// <summary>
            /// Display note starts empty and is capped at 1000 characters, the same limit as
            /// OwnerDescription.
            /// </summary>
            [Searchable]
           [NiceName("Display Note")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(1000)]
            public virtual System.String  DisplayNote { get; set; }
        
            /// <summary>
            /// Starts as an empty string, capped at 50 characters.
            /// </summary>
            [Searchable]
           [NiceName("Delivery Method Type")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(50)]
            public virtual System.String  DeliveryMethodType { get; set; }
        
            [NiceName("To Send")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes","No","unknown")]
            [NewValue(false)]
            public virtual System.Boolean  ToSend { get; set; }
        
	        /// <summary>
	        /// The invoice and statement templates use the same template picklist, and each maps
	        /// the finder's TemplateID back to its own id.
	        /// </summary>
	        [PicklistField(PicklistName = typeof(InvoicesTemplatePickList), Mode = PicklistMode.DropDown,FinderNewReturnPropertyName = "TemplateID")]
 [ForeignKey(typeof(Galsanex.Platform.Application.Template), "Title", "InvoiceTemplateTitle","InvoiceTemplate")]
            [Galsanex.Common.Admin.Views.NiceName("Invoice Template")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? InvoiceTemplateID { get; set; }
        
            /// <summary>
            /// Holds the title named by the ForeignKey on InvoiceTemplateID.
            /// </summary>
            [DataField]
            [Sortable]
            [Searchable]
            [NiceName("Invoice Template")]
            public string InvoiceTemplateTitle { get; set; }
        
	        [PicklistField(PicklistName = typeof(InvoicesTemplatePickList), Mode = PicklistMode.DropDown,FinderNewReturnPropertyName = "TemplateID")]
 [ForeignKey(typeof(Galsanex.Platform.Application.Template), "Title", "StatementTemplateTitle","StatementTemplate")]
           [NiceName("Statement Template")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? StatementTemplateID { get; set; }
        
            /// <summary>
            /// Holds the title named by the ForeignKey on StatementTemplateID.
            /// </summary>
            [DataField]
            [Sortable]
            [Searchable]
            [NiceName("Statement Template")]
            public string StatementTemplateTitle { get; set; }
        
            /// <summary>
            /// Labelled "Allow Automatic Payments" even though the property is AllowOnlinePayments;
            /// the label is what users see.
            /// </summary>
            [NiceName("Allow Automatic Payments")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes","No","unknown")]
            [NewValue(false)]
            public virtual System.Boolean  AllowOnlinePayments { get; set; }
        
            /// <summary>
            /// Required and starts as false. Its label and help text describe payments processed
            /// outside the system.
            /// </summary>
            [IsRequired]
           [NiceName("Payment Processed Externally", "This is a payment that is processed outside of the system. For example, a payroll deduction is processed externally by the organization issuing the paycheck at the time a paycheck is issued.")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes","No","unknown")]
            [NewValue(false)]
            public virtual System.Boolean  AutoPayments { get; set; }
        
           /// <summary>
           /// Nullable and has no picklist or foreign key here, so it is a bare id.
           /// </summary>
           [NiceName("External Payment Information")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? AutoPaymentInformationID { get; set; }
        
            /// <summary>
            /// Billing name, contact and address fields all start as empty strings and are
            /// searchable. Their length limits differ: 50 for the phone, 255 for the email, 10 for
            /// the postal code and 100 for the rest.
            /// </summary>
            [Searchable]
           [NiceName("Billing First Name")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(100)]
            public virtual System.String  BillingFirstName { get; set; }
        
            [Searchable]
           [NiceName("Billing Last Name")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(100)]
            public virtual System.String  BillingLastName { get; set; }
        
            [Searchable]
           [NiceName("Billing Phone Number")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(50)]
            public virtual System.String  BillingPhoneNumber { get; set; }
        
            [Searchable]
           [NiceName("Billing Email")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(255)]
            public virtual System.String  BillingEmail { get; set; }
        
            [Searchable]
           [NiceName("Billing Company")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(100)]
            public virtual System.String  BillingCompany { get; set; }
        
            [Searchable]
           [NiceName("Billing Address1")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(100)]
            public virtual System.String  BillingAddress1 { get; set; }
        
            [Searchable]
           [NiceName("Billing Address2")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(100)]
            public virtual System.String  BillingAddress2 { get; set; }
        
            [Searchable]
           [NiceName("Billing City")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(100)]
            public virtual System.String  BillingCity { get; set; }
        
            [Searchable]
           [NiceName("Billing Region")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(100)]
            public virtual System.String  BillingRegion { get; set; }
        
            [Searchable]
           [NiceName("Billing Postal Code")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(10)]
            public virtual System.String  BillingPostalCode { get; set; }
        
            [Searchable]
           [NiceName("Billing Country")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(100)]
            public virtual System.String  BillingCountry { get; set; }
        
            /// <summary>
            /// Shipping contact fields follow the same pattern, with 100 characters for each name
            /// and 50 for the phone.
            /// </summary>
            [Searchable]
           [NiceName("Shipping First Name")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(100)]
            public virtual System.String  ShippingFirstName { get; set; }
        
            [Searchable]
           [NiceName("Shipping Last Name")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(100)]
            public virtual System.String  ShippingLastName { get; set; }
        
            [Searchable]
           [NiceName("Shipping Phone Number")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue("")]
            [StringLength(50)]
            public virtual System.String  ShippingPhoneNumber { get; set; }
		#endregion properties

}
}
