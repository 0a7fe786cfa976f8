/*
 * Defines the invoice record that the shared platform base class GalsanexPlatformObject<Invoice,
 * tw_Invoice> maps onto the tw_Invoice data type, joined with InvoicesTrait. Each property marked
 * [DataField] is a stored column. Its attributes set its label, its starting value on a new
 * invoice, its length limit, whether it can be searched or sorted, and which picklist or foreign
 * title it shows. After the last column comes a run of plain properties with no attributes, which
 * the invoice forms fill in. Two of those forward to the billing name columns rather than holding
 * values of their own.
 */
using System;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using TA = Galsanex.Common.Admin;
using TB = Galsanex.Common.Lib;
using System.ComponentModel;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
	[JoinTrait(typeof(Data.tw_Invoice), typeof(InvoicesTrait))]
	public partial class Invoice : GalsanexPlatformObject<Invoice, Galsanex.Platform.Application.Data.tw_Invoice>, IFilterable, ITitleExpression<global::Galsanex.Platform.Application.Data.tw_Invoice>
	{
		/// <summary>
		/// Key of the record: a new instance gets a fresh Guid via NewValue.SpecialValue.NewGuid.
		/// It is [Hidden] and [Disabled], so forms neither show nor edit it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Invoice")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid InvoiceID { get; set; }
		
		/// <summary>
		/// Starts as an empty string; nothing in this class assigns or formats an invoice number,
		/// so any numbering must be set from outside.
		/// </summary>
		[NiceName("Invoice Number")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("" )]
		public String InvoiceNumber { get; set; }
		
		/// <summary>
		/// Unlike InvoiceNumber it has no [StringLength], [Searchable] or [NewValue], so a new
		/// instance holds null until set and text search does not cover it.
		/// </summary>
		[NiceName("External Invoice Number")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public String ExternalInvoiceNumber { get; set; }
		
		[NiceName("Purchase Order Number")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NewValue("" )]
		public String PurchaseOrderNumber { get; set; }
		
		/// <summary>
		/// A bare Guid with no [ForeignKey], so nothing here says which table it points to; the
		/// only class link on the owner is OwnerSystemClassID below, and the two are read together.
		/// </summary>
		[IsRequired]
		[NiceName("Owner")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid OwnerID { get; set; }
		
		/// <summary>
		/// Static picklist of system classes; the foreign key shows SystemClass.Title under
		/// OwnerSystemClassTitle. Required, and an int rather than a Guid like the other keys.
		/// </summary>
		[PicklistField(PicklistName = typeof(InvoiceOwnerSystemClassIDPickList), Mode = PicklistMode.Static)]
		[ForeignKey(typeof(SystemClass), "Title","OwnerSystemClassTitle", "OwnerSystemClass")]
		[IsRequired]
		[NiceName("Owner System Class")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public int OwnerSystemClassID { get; set; }
		
		[NiceName("Owner Description")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(1000)]
		[Searchable]
		[NewValue("" )]
		public String OwnerDescription { get; set; }
		
		[NiceName("Terms")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public String Terms { get; set; }
		
		/// <summary>
		/// The five money columns (shipping, two taxes, subtotal, amount) each start at 0 and are
		/// rendered by the "money" template helper; no code in this class derives one from the
		/// others.
		/// </summary>
		[NiceName("Shipping Amount")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[TemplateColumnDisplay(TemplateText="{{money ShippingAmount}}")]
		[NewValue(0)]
		public Decimal ShippingAmount { get; set; }
		
		[NiceName("Tax Amount1")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[TemplateColumnDisplay(TemplateText="{{money TaxAmount1}}")]
		[NewValue(0)]
		public Decimal TaxAmount1 { get; set; }
		
		[NiceName("Tax Amount2")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[TemplateColumnDisplay(TemplateText="{{money TaxAmount2}}")]
		[NewValue(0)]
		public Decimal TaxAmount2 { get; set; }
		
		[NiceName("Sub Total")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[TemplateColumnDisplay(TemplateText="{{money SubTotal}}")]
		[NewValue(0)]
		public Decimal SubTotal { get; set; }
		
		/// <summary>
		/// Only Amount among the money columns is [IsRequired].
		/// </summary>
		[IsRequired]
		[NiceName("Amount")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[TemplateColumnDisplay(TemplateText="{{money Amount}}")]
		[NewValue(0)]
		public Decimal Amount { get; set; }
		
		/// <summary>
		/// A stored Yes/No flag starting false; this class does not act on it itself.
		/// </summary>
		[NiceName("Deleted")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false )]
		public Boolean Deleted { get; set; }
		
		/// <summary>
		/// Held as a String, not a DateTime like Created, yet marked [ManagedDate], defaulted to
		/// today and shown date-only, so code reading it must parse the text.
		/// </summary>
		[IsRequired]
		[NiceName("Invoice Date", "The date that the invoice was created, Most of the time this is just TODAY")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[ManagedDate]
		[NewValue(NewValue.SpecialValue.Today)]
		[TB.DatetimeDisplay(Display = TB.DatetimeDisplayEnum.DateOnly)]
		[Searchable]
		public String InvoiceDate { get; set; }
		
		/// <summary>
		/// Same string-held managed date as InvoiceDate and starts today too, so a new invoice is
		/// due on the day it is made unless changed.
		/// </summary>
		[IsRequired]
		[NiceName("Due Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[ManagedDate]
		[NewValue(NewValue.SpecialValue.Today)]
		[TB.DatetimeDisplay(Display = TB.DatetimeDisplayEnum.DateOnly)]
		[Searchable]
		public String DueDate { get; set; }
		
		/// <summary>
		/// Also a string-held managed date, but with no [NewValue] and not required, so it stays
		/// null until set.
		/// </summary>
		[NiceName("Last Reminded Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[TB.DatetimeDisplay(Display = TB.DatetimeDisplayEnum.DateOnly)]
		[ManagedDate]
		[Searchable]
		public String LastRemindedDate { get; set; }
		
		[NiceName("Display Note")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(1000)]
		[Searchable]
		[NewValue("" )]
		public String DisplayNote { get; set; }
		
		[NiceName("Delivery Method Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NewValue("" )]
		public String DeliveryMethodType { get; set; }
		
		[NiceName("To Send")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false )]
		public Boolean ToSend { get; set; }
		
		/// <summary>
		/// Both template columns use the same InvoicesTemplatePickList; FinderNewReturnPropertyName
		/// tells the finder to return TemplateID for a newly made template. Nullable, so no
		/// template is required.
		/// </summary>
		[PicklistField(PicklistName = typeof(InvoicesTemplatePickList), Mode = PicklistMode.Static, FinderNewReturnPropertyName="TemplateID")]
		[ForeignKey(typeof(Template), "Title", "InvoiceTemplateTitle", "InvoiceTemplate")]
		[NiceName("Invoice Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? InvoiceTemplateID { get; set; }
		
		/// <summary>
		/// Same picklist as InvoiceTemplateID but stored and titled separately
		/// (StatementTemplateTitle), so the two choices are independent.
		/// </summary>
		[PicklistField(PicklistName = typeof(InvoicesTemplatePickList), Mode = PicklistMode.Static, FinderNewReturnPropertyName="TemplateID")]
		[ForeignKey(typeof(Template), "Title", "StatementTemplateTitle", "StatementTemplate")]
		[NiceName("Statement Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? StatementTemplateID { get; set; }
		
		/// <summary>
		/// The label says automatic payments, but the property is AllowOnlinePayments; code refers
		/// to it by that name. Starts false.
		/// </summary>
		[NiceName("Allow Automatic Payments")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false )]
		public Boolean AllowOnlinePayments { get; set; }
		
		/// <summary>
		/// The property is AutoPayments while its label and help text describe an externally
		/// processed payment; required and starting false.
		/// </summary>
		[IsRequired]
		[NiceName("Payment Processed Externally", "This is a payment that is processed outside of the system. For example, a payroll deduction is processed externally by the organization issuing the paycheck at the time a paycheck is issued.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false )]
		public Boolean AutoPayments { get; set; }
		
		/// <summary>
		/// Nullable Guid with no [ForeignKey] or picklist, so its target is not named here;
		/// labelled as the information for the externally processed payment flagged above.
		/// </summary>
		[NiceName("External Payment Information")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? AutoPaymentInformationID { get; set; }
		
		[NiceName("Billing First Name")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("" )]
		public String BillingFirstName { get; set; }
		
		[NiceName("Billing Last Name")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("" )]
		public String BillingLastName { get; set; }
		
		[NiceName("Billing Phone Number")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NewValue("" )]
		public String BillingPhoneNumber { get; set; }
		
		[NiceName("Billing Email")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(255)]
		[Searchable]
		[NewValue("" )]
		public String BillingEmail { get; set; }
		
		[NiceName("Billing Company")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("" )]
		public String BillingCompany { get; set; }
		
		[NiceName("Billing Address1")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("" )]
		public String BillingAddress1 { get; set; }
		
		[NiceName("Billing Address2")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("" )]
		public String BillingAddress2 { get; set; }
		
		[NiceName("Billing City")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("" )]
		public String BillingCity { get; set; }
		
		[NiceName("Billing Region")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("" )]
		public String BillingRegion { get; set; }
		
		/// <summary>
		/// Postal codes are limited to 10 characters, shorter than the other address parts (100),
		/// on both billing and shipping.
		/// </summary>
		[NiceName("Billing Postal Code")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(10)]
		[Searchable]
		[NewValue("" )]
		public String BillingPostalCode { get; set; }
		
		[NiceName("Billing Country")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("" )]
		public String BillingCountry { get; set; }
		
		[NiceName("Shipping First Name")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("" )]
		public String ShippingFirstName { get; set; }
		
		[NiceName("Shipping Last Name")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("" )]
		public String ShippingLastName { get; set; }
		
		[NiceName("Shipping Phone Number")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NewValue("" )]
		public String ShippingPhoneNumber { get; set; }
		
		[NiceName("Shipping Email")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(255)]
		[Searchable]
		[NewValue("" )]
		public String ShippingEmail { get; set; }
		
		/// <summary>
		/// The one address field shown as a text area: it has no [StringLength] and no [Sortable],
		/// unlike ShippingCompany's billing twin.
		/// </summary>
		[NiceName("Shipping Company")]
		[DataField]
		[DoNotEncode]
		[IsTextArea]
		[Searchable]
		[NewValue("" )]
		public String ShippingCompany { get; set; }
		
		[NiceName("Shipping Address1")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("" )]
		public String ShippingAddress1 { get; set; }
		
		[NiceName("Shipping Address2")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("" )]
		public String ShippingAddress2 { get; set; }
		
		[NiceName("Shipping City")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("" )]
		public String ShippingCity { get; set; }
		
		[NiceName("Shipping Region")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("" )]
		public String ShippingRegion { get; set; }
		
		[NiceName("Shipping Postal Code")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(10)]
		[Searchable]
		[NewValue("" )]
		public String ShippingPostalCode { get; set; }
		
		[NiceName("Shipping Country")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("" )]
		public String ShippingCountry { get; set; }
		
		/// <summary>
		/// Audit stamp: a real DateTime, [Disabled] so forms cannot edit it, and starting today;
		/// CreatedBy beside it is a nullable Guid.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Today)]
		[TB.DatetimeDisplay(Display = TB.DatetimeDisplayEnum.DateOnly)]
		public DateTime Created { get; set; }
		
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }
		
		/// <summary>
		/// Paired with Created; it also starts today and is not editable from forms.
		/// </summary>
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Today)]
		[TB.DatetimeDisplay(Display = TB.DatetimeDisplayEnum.DateOnly)]
		public DateTime Modified { get; set; }
		
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }
		
		/// <summary>
		/// Picklist from PaymentPlan; DynamicPropertyName passes the comma-separated names PersonID
		/// and NewFamilyID as one string to parameterize the list.
		/// </summary>
		[PicklistField(PicklistName = typeof(PaymentPlan.PaymentPlanPickList), Mode = PicklistMode.Static, DynamicPropertyName = "PersonID,NewFamilyID")]
		[NiceName("Payment Plan")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? PaymentPlanID { get; set; }
		
		[NiceName("Invoice Description")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(500)]
		[NewValue("" )]
		public String InvoiceDescription { get; set; }
		
		/// <summary>
		/// The family's title is taken from Family.FamilyNameCalculated.
		/// </summary>
		[PicklistField(PicklistName = typeof(Family.FamilyPickList), Mode = PicklistMode.Static)]
		[ForeignKey(typeof(Family), "FamilyNameCalculated", "FamilyTitle", "Family")]
		[NiceName("Family")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? FamilyID { get; set; }
		
		/// <summary>
		/// Links one InvoiceContactInformation record, shown by its FirstName; the
		/// BillingFirstName, BillingLastName and address columns above are stored on the invoice
		/// itself.
		/// </summary>
		[PicklistField(PicklistName = typeof(InvoiceContactInformation.InvoiceContactInformationPickList), Mode = PicklistMode.Static)]
		[ForeignKey(typeof(InvoiceContactInformation), "FirstName", "BillingInvoiceContactInformationTitle", "Billing Invoice Contact Information")]
		[NiceName("Billing Invoice Contact Information")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? BillingInvoiceContactInformationID { get; set; }
		
		// The fields the invoice view's forms bind beside the invoice's own columns: the credit to
		// apply, the invoices attached, and the payment wizard's choices (as MPFDynamicView holds them).
		public List<Guid> ApplyCreditInvoices { get; set; }
		/// <summary>
		/// Invoice.Full items, not Invoice, so each entry carries the fuller form of another
		/// invoice; it is not a [DataField] column.
		/// </summary>
		public List<Invoice.Full> Invoices { get; set; }
		public DateTime? NextScheduledDate { get; set; }
		public string Firstname { get; set; }
		public string Lastname { get; set; }
		public bool Completed { get; set; }
		public Guid MultiPartFormInstanceID { get; set; }
		public bool HasFee { get; set; }
		public MultiPartFormFeeStructure FeeStructure { get; set; }
		public Guid? PreviousStepID { get; set; }
		public bool RequireSignature { get; set; }
		public string Signature { get; set; }
		public bool NoneShallPass { get; set; }
		public string IncompleteText { get; set; }
		public string SignatureChoice { get; set; }
		public string PaymentChoice { get; set; }
		public bool ShowSignatureChoice { get; set; }
		public bool ShowPaymentChoice { get; set; }
		public string PayByCheckText { get; set; }
		public bool AlreadyCompleted { get; set; }
		public bool ShowHelpUsCover { get; set; }
		public string HelpUsCoverCostsTemplateText { get; set; }
		/// <summary>
		/// A whole-number percentage (int), unlike the decimal fee percentages further down.
		/// </summary>
		public int HelpUsCoverCostsPercentage { get; set; }
		public bool IWantToHelpCoverCosts { get; set; }
		/// <summary>
		/// Nullable, so no donation amount can be told apart from a zero amount.
		/// </summary>
		public decimal? AmountToDonate { get; set; }
		public string GivingName { get; set; }
		// The forms' billing name is the invoice's own (BillingFirstName/BillingLastName): a property
		// of its own under a name differing only in case was applied over the column by the
		// case-blind ApplyDictionary, and every new invoice went to its insert with a NULL name.
		public string BillingFirstname { get { return BillingFirstName; } set { BillingFirstName = value; } }
		/// <summary>
		/// Same forwarding as the first name: a write lands on the BillingLastName column, so the
		/// two can never hold different values.
		/// </summary>
		public string BillingLastname { get { return BillingLastName; } set { BillingLastName = value; } }
		/// <summary>
		/// Separate from the BillingCountry column; nothing in this class copies one into the
		/// other.
		/// </summary>
		public string BillingCountryCode { get; set; }
		/// <summary>
		/// These address lines are plain properties, not forwards: unlike the name pair they do not
		/// reach BillingAddress1/BillingAddress2 through this class.
		/// </summary>
		public string BillingAddressLine1 { get; set; }
		public string BillingAddressLine2 { get; set; }
		public bool BillingSameAsMailing { get; set; }
		public bool HideAuthNetOption { get; set; }
		public List<PickListItem> PaymentModeOptions { get; set; }
		public string DefaultAddressTitle { get; set; }
		public bool UseDefaultAddress { get; set; }
		public Address DefaultAddress { get; set; }
		public bool SavePaymentMethodForLater { get; set; }
		public bool DisableSavePaymentMethodForLater { get; set; }
		public Guid? PaymentPlanPolicyID { get; set; }
		/// <summary>
		/// Each payment method (credit card, ACH, offline) has a flat fee and a percentage held
		/// apart; this class does not combine them into a charge.
		/// </summary>
		public decimal CreditCardFlatFee { get; set; }
		public decimal CreditCardPercentage { get; set; }
		public decimal ACHFlatFee { get; set; }
		public decimal ACHPercentage { get; set; }
		public decimal OfflineFlatFee { get; set; }
		public decimal OfflinePercentage { get; set; }
		/// <summary>
		/// Public text of the payment plan policy fee note, kept beside PaymentPlanPolicyID and the
		/// fee fields it belongs with.
		/// </summary>
		public string PaymentPlanPolicyFeeNotePublic { get; set; }
	}

}
