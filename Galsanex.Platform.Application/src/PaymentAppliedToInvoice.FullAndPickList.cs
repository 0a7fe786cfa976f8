/*
 * Defines the extended Full view of a payment-to-invoice application and a pick list over all such
 * records. Full adds display titles, status flags and the related Invoice.Full and Payment.Full
 * objects to the base record. Its object and argument-list constructors pass their input to
 * ApplicationCommon.Apply. The pick list runs one default search sorted by Note and turns each
 * result into an item whose label is the Note and whose value is the record's ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
    public partial class PaymentAppliedToInvoice
    {
	#region Full
	/// <summary>
	/// The full view of PaymentAppliedToInvoice.
	/// You can add additional methods and properties that this view will aggregate for you.
	/// This is especially useful when combining functionality and data from multiple PaymentAppliedToInvoice together with other objects.
	/// </summary>
    [XmlType("PaymentAppliedToInvoiceFull", Namespace = "https://www.vendor.example/schemas/PaymentAppliedToInvoiceFull")]
    public class Full : PaymentAppliedToInvoice, IExtend<PaymentAppliedToInvoice, PaymentAppliedToInvoice.Full>
    {
        #region Generated Constructors
        public Full() : 
                base()
		{
		}


		
		public Full(object obj)
		{
			ApplicationCommon.Apply(this, obj);
		}


		
		public Full(params object[] args)
		{
			ApplicationCommon.Apply(this, args);
		}

		#region Extended Properties
		[DataField()]
		[NiceName("Payment")]
		public string PaymentTitle { get; set; }
		[DataField()]
		[NiceName("Invoice")]
		public string InvoiceTitle { get; set; }
		#endregion
        #endregion
		#region Partial Property Extensions
		
		
		/// <summary>
		/// Several of these names (PaymentDescription, PaidInFull, IsARB, PaymentDate, IsPledge,
		/// AuthnetPaymentStatus, InvoiceDescription) match the keys that App.AdditionalSelections
		/// computes per row in the query.
		/// </summary>
		public String PaymentDescription { get; set; }
		public bool PaymentPending { get; set; }
		public bool PaymentDeclined { get; set; }
		public bool PaymentResolved { get; set; }
		public bool Failure { get; set; }
		public bool CanPay { get; set; }
		public Guid? DeclinedPaymentID { get; set; }
		public bool IsARB { get; set; }
		public bool PaidInFull { get; set; }
		public String InvoiceDescription { get; set; }
		public decimal PaymentAmount { get; set; }
		public String PaymentNote { get; set; }
		public String PaymentDate { get; set; }
		public String ExtraInfo { get; set; }
		public bool IsPledge { get; set; }
		public String TransactionID { get; set; }
		public String AuthnetPaymentStatus { get; set; }
		/// <summary>
		/// App.GetByPaymentIDWithInvoiceAndPayment sets these two after its search. Every row in
		/// that list then holds the same Payment.Full instance.
		/// </summary>
		public Invoice.Full Invoice { get; set; }
		public Payment.Full Payment { get; set; }
		
		#endregion
    }
    #endregion
        
    #region PaymentAppliedToInvoice PickList
    public class PaymentAppliedToInvoicePickList : PickList
    {

        public PaymentAppliedToInvoicePickList()
		{
		}
		
		public override System.Type OperatingOnType 
		{ 
			get { return typeof(PaymentAppliedToInvoice); }
			set { }
		}
		
		public override Type FinderType
		{
			// Points the pick list's lookup at the view type rather than at the entity named by
			// OperatingOnType.
			get { return typeof(Views.PaymentAppliedToInvoiceView); }
		}		

		public override List<PickListItem> GetItems(object key)
		{
			var items = new List<PickListItem>();

			// The list is ordered by Note, which is the same field used as each item's label.
			var modifier = QueryModifier.EnsureDefaultSorting(null, "Note");

			PagedResult<PaymentAppliedToInvoice.Full> pages = null;

			var ShouldDoDefaultLoad = true;
			var paramdict = key as ParameterDictionary ?? new ParameterDictionary();
			if (paramdict != null)
			{
			}

			if (ShouldDoDefaultLoad)
				pages = PaymentAppliedToInvoice.App.Search(modifier);

			// A null or empty search yields a single placeholder item with a null value, so
			// callers never get an empty list.
			if (pages == null || pages.TotalRecords == 0)
			{
				return new List<PickListItem>()
						   {
							   new PickListItem("None to display", null)
						   };
			}
			else
			{
				foreach (var PaymentAppliedToInvoice in pages)
					items.Add(new PickListItem( PaymentAppliedToInvoice.Note.ToString() , PaymentAppliedToInvoice.PaymentAppliedToInvoiceID.ToString()));

				return items;
			}
		}
    }
    #endregion
    }
}
