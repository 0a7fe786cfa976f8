/*
 * Stores how an invoice is paid outside the system (payment type, name, account number, note and
 * audit stamps), bound to the tw_PaymentAutoInformationOther table. Its App class adds
 * invoice-level operations to the generic CRUD base: listing schedule items still waiting for
 * external payment, linking a record to an invoice or creating one, and unlinking and deleting it.
 * An invoice points at its record through AutoPaymentInformationID, and the waiting list only
 * includes invoices that have this link and AutoPayments set. Full adds invoice, amount and
 * donation fields for those rows, and the picklist lists stored records by payment type.
 */
using System;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application
{
	public partial class PaymentAutoInformationOther : GalsanexPlatformObject<PaymentAutoInformationOther, tw_PaymentAutoInformationOther>
    {
		/// <summary>
		/// New records get a fresh Guid from NewValue; the key is hidden and disabled in forms.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("External Payment Processing")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid PaymentAutoInformationOtherID { get; set; }

		/// <summary>
		/// Required field. GetOrCreateForInvoice saves a placeholder here so a new record can be
		/// stored before a user picks a type.
		/// </summary>
		[IsRequired]
		[NiceName("External Payment Type", "This is how payments for this donation are processed. For example, if you select payroll deduction, then you are saying payments for this donation will be made via automatic payroll deductions processed outside of the system. After you confirm that payment has been made via the means you select here, you can log the payment in the system so that your records are up to date.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		[PicklistField(PicklistName = typeof(PaymentTypeOtherTypesPickList), Mode = PicklistMode.ComboBox, AllowNew = true, EmptyText = "Type a new name or select from list", Tooltip = "List of Other Types")]
		public string OtherPaymentType { get; set; }

		[NiceName("Name")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public string Name { get; set; }

		[NiceName("Account Number")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public string AccountNumber { get; set; }

		[NiceName("Note")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		[NewValue("")]
		public string Note { get; set; }

		/// <summary>
		/// Created and Modified default to the current time on new records and are read-only in
		/// forms.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		[NewValue(NewValue.SpecialValue.Now)]
		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		[NewValue(NewValue.SpecialValue.Now)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

		public PaymentAutoInformationOther() { }

		public PaymentAutoInformationOther(tw_PaymentAutoInformationOther obj) : base(obj) { }

		/// <summary>
		/// CommandTimeout is in seconds, so 36000 allows commands to run up to ten hours.
		/// </summary>
		public override DataContext GetDataContext()
		{
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		/// <summary>
		/// Each read returns a new context from a throwaway instance; the caller must dispose it.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get
			{
				return new PaymentAutoInformationOther().GetDataContext() as PlatformDataContext;
			}
		}

		public override int GetSystemClassId()
		{
			throw new Exception("The type PaymentAutoInformationOther does not have its SystemClassId set!");
		}

		/// <summary>
		/// The name under which security settings for this type are looked up.
		/// </summary>
		public override string SecurableName
		{
			get
			{
				return "PaymentAutoInformationOther";
			}
		}

		#region Securable
		public class App : GalsanexCrudApplicationLogic<PaymentAutoInformationOther,
			tw_PaymentAutoInformationOther, 
			Full,
			System.Guid, 
			App>
		{



            /// <summary>
            /// The scheduled payments not yet covered on invoices paid externally (AutoPayments
            /// on, with a linked record), one row per unpaid schedule item, soonest first. Payments
            /// applied to an invoice cover its schedule items in due-date order; a partly covered
            /// item is waiting for its remainder.
            /// </summary>
            public static PagedResult<Full> GetWaitingAutoPayments(QueryModifier modifier = null)
            {
                // Rows are gathered in memory, then sorted and paged after the context is closed.
                var rows = new List<Full>();
                using (var ctx = new PaymentAutoInformationOther().GetDataContext() as PlatformDataContext)
                {
                    // The inner join leaves out invoices with no linked record, even when
                    // AutoPayments is set.
                    var invoices = (from i in ctx.tw_Invoices
                                    join a in ctx.tw_PaymentAutoInformationOthers on i.AutoPaymentInformationID equals a.PaymentAutoInformationOtherID
                                    where i.AutoPayments
                                    select new { i, a }).ToList();
                    foreach (var ia in invoices)
                    {
                        // The nullable cast makes Sum return null for an invoice with no payments;
                        // ?? turns that into 0.
                        var paid = ctx.tw_PaymentAppliedToInvoices.Where(x => x.InvoiceID == ia.i.InvoiceID).Sum(x => (decimal?)x.Amount) ?? 0;
                        // Only the first donation for the invoice is used. With none, the donation
                        // fields on each row keep their Guid.Empty defaults.
                        var donation = ctx.tw_Donations.FirstOrDefault(x => x.InvoiceID == ia.i.InvoiceID);
                        decimal scheduled = 0;
                        // PaymentDueDate is a string, so items are sorted in memory after
                        // Convert.ToDateTime rather than by text order. An unparsable date throws
                        // FormatException.
                        foreach (var ps in ctx.tw_PaymentSchedules.Where(x => x.InvoiceID == ia.i.InvoiceID).ToList().OrderBy(x => Convert.ToDateTime(x.PaymentDueDate)))
                        {
                            scheduled += ps.AmountDue;
                            // scheduled is the running total up to this item, so an item is
                            // skipped while payments cover everything through it.
                            if (scheduled <= paid) continue;
                            var row = new Full(new PaymentAutoInformationOther(ia.a));
                            row.InvoiceID = ia.i.InvoiceID;
                            row.InvoiceNumber = ia.i.InvoiceNumber;
                            row.NameOnInvoice = (ia.i.BillingFirstName + " " + ia.i.BillingLastName).Trim();
                            // Worked case: items of 100, 100, 100 with 150 paid. The first is
                            // skipped (100 <= 150). The second gives min(100, 200-150) = 50. The
                            // third gives min(100, 300-150) = 100.
                            row.PaymentAmount = Math.Min(ps.AmountDue, scheduled - paid);
                            row.PaymentDue = Convert.ToDateTime(ps.PaymentDueDate);
                            if (donation != null)
                            {
                                row.DonationID = donation.DonationID;
                                // Missing campaign, appeal or fund IDs become Guid.Empty.
                                row.DonationCampaignID = donation.DonationCampaignID ?? Guid.Empty;
                                row.DonationAppealID = donation.DonationAppealID ?? Guid.Empty;
                                row.FundID = donation.FundID ?? Guid.Empty;
                            }
                            rows.Add(row);
                        }
                    }
                }
                // Sorts by due date across all invoices, then applies the optional modifier to the
                // list in memory. The null argument means no data context is involved.
                return rows.OrderBy(x => x.PaymentDue).AsQueryable().Apply(null, modifier);
            }

            /// <summary>
            /// Throws if the invoice does not exist. Otherwise returns its linked record wrapped as
            /// Full with InvoiceID set, creating and linking a record first when there is none.
            /// </summary>
            public static Full GetOrCreateForInvoice(Guid InvoiceID)
            {
                 var inv = Invoice.App.Get(InvoiceID);
                 if (inv == null) throw new Exception("Invoice was not found in GetOrCreateForInvoice");
                 if (inv.AutoPaymentInformationID == null)
                 {
                     var pai = New();
                     // A non-empty placeholder so the required payment type lets the record save.
                     pai.OtherPaymentType = "UNKNOWN";
                     var valr = Update(pai);
                     // The invoice is linked and switched to AutoPayments only after the new
                     // record saved successfully; the invoice update result is added to the same
                     // collection.
                     if (valr.WasSuccessful)
                     {
                         inv.AutoPaymentInformationID = pai.PaymentAutoInformationOtherID;
                         inv.AutoPayments = true;
                         valr += Invoice.App.Update(inv);

                     }
                     var payData = new Full(pai);
                     payData.InvoiceID = InvoiceID;
                     // The stored record keeps the placeholder, but the returned copy shows a
                     // blank type so the form starts empty.
                     payData.OtherPaymentType = "";
                     return payData;
                 }
                 else
                 {
                     // Loads the existing linked record; AutoPayments on the invoice is neither
                     // read nor changed here.
                     var pai = Get(inv.AutoPaymentInformationID.Value);
                     var payData = new Full(pai);
                     payData.InvoiceID = InvoiceID;
                     
                     return payData;
                 }
            }

            /// <summary>
            /// Throws if the invoice does not exist; an invoice with no linked record returns
            /// Success unchanged.
            /// </summary>
            public static ValidationResultCollection RemoveForInvoice(Guid InvoiceID)
            {
                var valr = ValidationResultCollection.Success;
                var inv = Invoice.App.Get(InvoiceID);
                if (inv == null) throw new Exception("Invoice was not found in GetOrCreateForInvoice");
                if (inv.AutoPaymentInformationID != null)
                {
                    var pai = Get(inv.AutoPaymentInformationID.Value);
                    // A link to a record that no longer exists is treated as deleted, and the link
                    // is still cleared below.
                    if (pai != null) valr += App.Delete(pai.PaymentAutoInformationOtherID, true);
                    // The link is cleared only if the delete succeeded. AutoPayments is left as it
                    // is, but GetWaitingAutoPayments joins on the link, so the invoice drops out
                    // of that list either way.
                    if (valr.WasSuccessful)
                    {
                        inv.AutoPaymentInformationID = null;
                        valr += Invoice.App.Update(inv);
                    }

                }
                return valr;

            }

		}
		#endregion
		#region Custom Filters
		public class SystemFilters
		{
		}
		#endregion

		#region Full

		/// <summary>
		/// This class exists to simplify the concept of eager loading when used in a web service model.
		/// In the case where one systems gets back a protocol result from a call to another system,
		/// eager loading will not be possible, but use can be made of the protocol result to retrieve
		/// foreign keys to pass into the methods of this class, using apply.
		/// </summary>
		[XmlType("PaymentAutoInformationOtherFull", Namespace="https://www.schoolsoft.example/schemas/PaymentAutoInformationOtherFull")]
		public partial class Full : PaymentAutoInformationOther, IExtend<PaymentAutoInformationOther, Full>
		{
			public Full() { }
			/// <summary>
			/// Passes the single source object to ApplicationCommon.Apply as a one-element array,
			/// which fills this instance's properties.
			/// </summary>
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, new object[] { obj });
			}
			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}
            
            /// <summary>
            /// The fields below are not part of the stored record; GetWaitingAutoPayments fills
            /// them for each waiting schedule item.
            /// </summary>
            public string InvoiceNumber { get; set; }
            public decimal PaymentAmount { get; set; }
            public string NameOnInvoice { get; set; }
            public DateTime PaymentDue { get; set; }
            public Guid InvoiceID { get; set; }
            public Guid DonationCampaignID { get; set; }
            public Guid DonationAppealID { get; set; }
            public Guid FundID { get; set; }
            public Guid DonationID { get; set; }

		}
		#endregion

		#region PaymentAutoInformationOtherPickList
		public class PaymentAutoInformationOtherPickList : PickList
		{
            /// <summary>
            /// This must be implemented to return the all the items in the list if no Key is provided.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var items = new List<PickListItem>();
                // Results are sorted by payment type by default.
                var mod = QueryModifier.EnsureDefaultSorting(null, "OtherPaymentType");
                PagedResult<Full> list = null;
                bool found = true;
                // A key that is not a ParameterDictionary is treated as an empty one, so all
                // records are listed.
                var d = (key as ParameterDictionary) ?? new ParameterDictionary();
                if (d != null && d.ContainsKey("PaymentAutoInformationOtherID"))
                {
                    var o = d["PaymentAutoInformationOtherID"];
                    // A non-null PaymentAutoInformationOtherID in the key limits the list to that
                    // record.
                    if (o != null) mod.AddSearch("PaymentAutoInformationOtherID", o.ToString());
                }
                if (found) list = App.Search(mod);
                // An empty result gives one "None to display" item with a null value instead of an
                // empty list.
                if (list == null || list.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }
                
                // Each item shows the payment type and carries the record's ID as a string value.
                foreach (var r in list)
                {
                    items.Add(new PickListItem(Convert.ToString(r.OtherPaymentType),
                    Convert.ToString(r.PaymentAutoInformationOtherID)));
                    
                }
                return items;
            }

			/// <summary>
			/// Always reports PaymentAutoInformationOther; the setter ignores any value assigned.
			/// </summary>
			public override Type OperatingOnType
			{
				get
				{
					return typeof(PaymentAutoInformationOther);
				}
                set
                {
                }
            }

			/// <summary>
			/// The view type used to look up records for this picklist.
			/// </summary>
			public override Type FinderType
			{
				get
				{
					return typeof(Views.PaymentAutoInformationOtherView);
				}
			}
		}
        #endregion
    }
}
