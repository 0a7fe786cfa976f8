/*
 * Computes read-only display values for invoices and defines the invoice actions the view offers.
 * Billing values come from the stored fields through GetFromTransformObject, and company values
 * come from client settings and are cached on the view instance. Each action is a
 * StateConfiguration whose lambda reads the submitted parameter bag. It either returns validation
 * results or returns an object that prefills the form named by its LayoutCommand. DeleteConfirm
 * and PayBalance can write through the CRUD logic, while the credit, split and schedule actions
 * only load data and prefill values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
	public partial class InvoiceView
		: CrudViewBaseSimple<Invoice, Invoice.Full, Invoice.App, Data.tw_Invoice, Guid>
	{
		[DataField]
		[NiceName("Billing Address")]
		public string FullBillingAddress
		{
			get
			{
				// The six parts are read from the stored billing fields instead of this view's
				// properties, so the result follows whatever record is being transformed.
				string line1 = this.GetFromTransformObject<string>("BillingAddress1");
				string line2 = this.GetFromTransformObject<string>("BillingAddress2");
				string city = this.GetFromTransformObject<string>("BillingCity");
				string state = this.GetFromTransformObject<string>("BillingRegion");
				string zip = this.GetFromTransformObject<string>("BillingPostalCode");
				string country = this.GetFromTransformObject<string>("BillingCountry");
				return Common.Lib.Helpers.AddressHelper.MakeAddressForWeb(line1, line2, city, state, zip, country);
			}
		}

		[DataField]
		[Sortable]
		[NiceName("Billing Address")]
		public string AddressForGrid
		{
			get
			{
				// A null address becomes an empty string, so the Replace never runs on null.
				string address = this.FullBillingAddress ?? "";
				// Any <br/> line breaks become non-breaking spaces so the address fits on one grid
				// row.
				return address.Replace("<br/>", "&nbsp;");
			}
		}

		[DataField]
		[NiceName("Billing Name")]
		public string FullBillingName
		{
			get
			{
				string firstName = this.GetFromTransformObject<string>("BillingFirstName");
				string lastName = this.GetFromTransformObject<string>("BillingLastName");
				// A null part formats as empty text, so a missing first name leaves a leading
				// space and a missing last name leaves a trailing one.
				return string.Format("{0} {1}", firstName, lastName);
			}
		}

		/// <summary>
		/// Each company getter reads its setting on first access and keeps it for this view
		/// instance. CompanyName, CompanyAddress1, CompanyPhone and CompanyEmailAddress fall back
		/// to fixed text, so they are read once.
		/// </summary>
		[DataField]
		public string CompanyName { get { if (_companyname == null) { _companyname = ClientSettings.CompanyName.GetValue() ?? "My Company"; } return _companyname; } }
		[DataField]
		public string CompanyAddress1 { get { if (_companyaddress1 == null) { _companyaddress1 = CompanyAddressLine1.GetValue() ?? "Please set your Company Address in Client Settings!"; } return _companyaddress1; } }
		/// <summary>
		/// Getters with no fallback cache a null setting as null, so the setting is read again on
		/// every access until it has a value.
		/// </summary>
		[DataField]
		public string CompanyAddress2 { get { if (_companyaddress2 == null) { _companyaddress2 = CompanyAddressLine2.GetValue(); } return _companyaddress2; } }
		[DataField]
		public string CompanyCity { get { if (_companycity == null) { _companycity = ClientSettings.CompanyCity.GetValue(); } return _companycity; } }
		[DataField]
		public string CompanyState { get { if (_companystate == null) { _companystate = ClientSettings.CompanyState.GetValue(); } return _companystate; } }
		[DataField]
		public string CompanyZipCode { get { if (_companyzipcode == null) { _companyzipcode = ClientSettings.CompanyZipCode.GetValue(); } return _companyzipcode; } }
		[DataField]
		public string CompanyCountry { get { if (_companycountry == null) { _companycountry = ClientSettings.CompanyCountry.GetValue(); } return _companycountry; } }
		[DataField]
		public string CompanyPhone { get { if (_companyphone == null) { _companyphone = CompanyPhoneNumber.GetValue() ?? ""; } return _companyphone; } }
		[DataField]
		public string CompanyEmailAddress { get { if (_companyemailaddress == null) { _companyemailaddress = ClientSettings.CompanyEmailAddress.GetValue() ?? ""; } return _companyemailaddress; } }

		[DataField]
		public List<PaymentSchedule> Schedule { get; set; }

		[DataField]
		public string OwnerIDAndSystemClassID
		{
			get
			{
				Guid ownerID = this.GetFromTransformObject<Guid>("OwnerID");
				Int32 ownerSysId = this.GetFromTransformObject<Int32>("OwnerSystemClassID");
				// The two values are joined with "||". An owner of class 5 yields the owner Guid,
				// then "||", then 5.
				return string.Format("{0}||{1}", ownerID, ownerSysId);
			}
		}

		[DataField]
		[NiceName("Items")]
		public int LineItemCount { get; set; }

		/// <summary>
		/// This hides the inherited SystemClassID so the field always reports the Invoice class id.
		/// </summary>
		[DataField]
		public new int SystemClassID
		{
			get { return (new Invoice()).GetSystemClassId(); }
			// The empty setter lets data binding assign a value without failing, and the assigned
			// value is discarded.
			set { }
		}

		[DataField]
		public bool IsOverdue { get; set; }

		// The invoice's flags (Invoice.Full, set by ApplyWithDues) that View Invoice's header stamps and notice read.
		[DataField]
		public bool PaidInFull { get; set; }

		[DataField]
		public bool IsPastDue { get; set; }

		[DataField]
		public bool IsOutstanding { get; set; }

		[DataField]
		public bool IsCurrent { get; set; }

		/// <summary>
		/// When IsPastDue is true, the date is wrapped in a red span. Either way it shows as
		/// month/day/year.
		/// </summary>
		[DataField]
		[NiceName("Next Date")]
		[Common.Lib.Application.ManagedDate]
		[TemplateColumnDisplay(TemplateText = "{{#if IsPastDue}}<span style='color: red;'>{{/if}}{{date NextDueDate \"m/d/Y\"}}{{#if IsPastDue}}</span>{{/if}}")]
		public DateTime? NextDueDate { get; set; }
		[DataField]
		[NiceName("Next Amount")]
		[TemplateColumnDisplay(TemplateText = "{{money StillDue}}")]
		public decimal? StillDue { get; set; }
		[DataField]
		[NiceName("Outstanding")]
		[TemplateColumnDisplay(TemplateText = "{{money RemainingAmount}}")]
		public decimal? RemainingAmount { get; set; }
		[DataField]
		public Guid? DonationID { get; set; }
        [DataField]
        public Guid? TransactionDetailID { get; set; }
		[DataField]
		[NiceName("Payment Plan Title")]
		public string PaymentPlanTitle { get; set; }

		public StateConfiguration DeleteConfirm
		{
			get
			{
				StateConfiguration state = new StateConfiguration();
				state.Command = "DeleteConfirm";
				state.LayoutCommand = "DeleteConfirmForm";
				state.Label = LabelConfiguration.TextAndIconAndQtip("Delete", "tw-icon-delete", "Review Invoice Deletion process");
				state.Selection = SelectionConfiguration.RequiredAndEnableOn();
				state.Method = MethodConfiguration.LambdaMethod(p =>
				{
					ValidationResultCollection results = ValidationResultCollection.Success;
					Guid? invoiceID = p.GetValueOr<Guid?>("InvoiceID", null);
					// Without an InvoiceID, nothing is deleted.
					if (!invoiceID.HasValue) { results.AddResult("", "Unable to locate Invoice Record, please try again."); }
					else
					{
						// A failed delete returns its validation results at once. After a
						// successful delete, the parameter bag is returned inside a one-item list.
						results += GalsanexCrudApplicationLogic<Invoice, Data.tw_Invoice, Invoice.Full, Guid, Invoice.App>.Delete(invoiceID.Value, false);
						if (!results.WasSuccessful) { return results; }
					}
					return new List<Object> { p };
				});
				return state;
			}
		}
		public StateConfiguration ApplyAvailableCredit
		{
			get
			{
				StateConfiguration state = new StateConfiguration();
				state.Command = "ApplyAvailableCredit";
				state.LayoutCommand = "ApplyAvailableCreditForm";
				state.Label = LabelConfiguration.TextAndIconAndQtip("Apply Available Credit", "tw-icon-attachresource", "If the invoice is tied to a family and that family has available credit, apply it to this invoice!");
				// Unlike DeleteConfirm, this selection picks the first row automatically.
				state.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				state.Method = MethodConfiguration.LambdaMethod(p =>
				{
					ValidationResultCollection results = ValidationResultCollection.Success;
					Guid? familyID = p.GetValueOr<Guid?>("FamilyID", null);
					Guid? invoiceID = p.GetValueOr<Guid?>("InvoiceID", null);
					if (!familyID.HasValue) { results.AddResult("", "This invoice is not tied to a family, credit may not be applied."); }
					if (!invoiceID.HasValue) { results.AddResult("", "Unable to locate Invoice Record, please try again."); }
					// Both missing-value checks run before this return, so the user sees every
					// message together.
					if (!results.WasSuccessful) { return results; }
					var family_credit = Payment.App.GetListForFamilyWithAppliedInfo(familyID.Value);
					// Credit is the sum of AmountUnapplied over the family's payments. A null
					// list, an empty list, or a sum of zero or less all end with the "no available
					// credit" message.
					if (family_credit != null && family_credit.Count > 0 && family_credit.Sum(x=>x.AmountUnapplied) > 0.00M)
					{
						QueryModifier qm = new QueryModifier();
						// The invoice is reloaded through a search filtered on its InvoiceID text,
						// because the form needs RemainingAmount from the stored record.
						qm.AddColumnFilter(new ColumnFilter("InvoiceID", "Guid", invoiceID.ToString()));
						var loaded_invoice = Invoice.App.Search(qm).FirstOrDefault();
						if (loaded_invoice == null) { results.AddResult("", "Error Retrieving Invoice Record"); }
						else if (loaded_invoice.FamilyID == null) { results.AddResult("", "This invoice is not tied to a family, credit may not be applied."); }
						if (!results.WasSuccessful) { return results; }
						// AvailableCredit is the family sum found above, even when it is larger
						// than the invoice balance.
						loaded_invoice.AvailableCredit = family_credit.Sum(x => x.AmountUnapplied);
						// AmountToApply is the smaller of the remaining amount and the credit, and
						// a null remaining amount counts as 0. With 80 remaining and 120 credit it
						// is 80, and with 150 remaining it is 120.
						loaded_invoice.AmountToApply = (loaded_invoice.RemainingAmount ?? 0.00M) > loaded_invoice.AvailableCredit ? loaded_invoice.AvailableCredit : (loaded_invoice.RemainingAmount ?? 0.00M);
						return loaded_invoice;
					}
					else { results.AddResult("", "Family has no available credit to be applied"); return results; }
				});
				return state;
			}
		}
		public StateConfiguration SplitInvoiceForFamily
		{
			get
			{
				StateConfiguration state = new StateConfiguration();
				state.Command = "SplitInvoiceForFamily";
				state.LayoutCommand = "SplitInvoiceForFamilyForm";
				state.Label = LabelConfiguration.TextAndIconAndQtip("Split Invoice", "tw-icon-split", "Choose Percentages to allocate to two invoices split from the selected Invoice. Only works on invoices without payments applied yet.");
				state.Selection = SelectionConfiguration.RequiredAndEnableOn();
				state.Method = MethodConfiguration.LambdaMethod(p =>
				{
					ValidationResultCollection results = ValidationResultCollection.Success;
					Guid? familyID = p.GetValueOr<Guid?>("FamilyID", null);
					if (familyID == null) { results.AddResult("", "Invoice does not have a family and cannot be split"); }
					Guid? invoiceID = p.GetValueOr<Guid?>("InvoiceID", null);
					if (invoiceID == null) { results.AddResult("", "Invoice Record Not Found"); }
					if (results.WasSuccessful)
					{
						// The parameters already passed the family check, but the loaded record is
						// checked again because its stored FamilyID decides.
						Invoice.Full loaded_invoice = Invoice.App.GetWithOverdue(invoiceID.Value);
						if (loaded_invoice != null)
						{
							if (loaded_invoice.FamilyID == null) { results.AddResult("", "Invoice does not have a family and cannot be split"); }
							// Any applied payment blocks the split.
							if (loaded_invoice.HasPayments) { results.AddResult("", "Invoice Has Payments and cannot be split"); }
							if (results.WasSuccessful)
							{
								// The form opens with the whole amount on the original invoice and
								// nothing moved. The new share goes to the same family until the
								// user changes it.
								loaded_invoice.OriginalPercentage = 100.00M;
								loaded_invoice.OriginalAmount = loaded_invoice.Amount;
								loaded_invoice.NewFamilyID = loaded_invoice.FamilyID;
								loaded_invoice.NewPercentage = 0.00M;
								return loaded_invoice;
							}
						}
						else { results.AddResult("", "Could not find the invoice"); }
					}
					return results;
				});
				return state;
			}
		}
		public StateConfiguration ReplacePaymentSchedule
		{
			get
			{
				StateConfiguration state = new StateConfiguration();
				state.Command = "ReplacePaymentSchedule";
				state.LayoutCommand = "ReplacePaymentScheduleForm";
				state.Label = LabelConfiguration.TextAndIconAndQtip("Replace Payment Schedule", "tw-icon-checklist", "Allows you to replace the payment schedule of this invoice by copying one from another.");
				state.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				// Nothing is loaded or saved here. Missing parameters fall back to "Unknown
				// Invoice", 0 and null, BalanceType carries OwnerID, and the start date is the
				// current moment.
				state.Method = MethodConfiguration.LambdaMethod(p => new { InvoiceNumber = p.GetValueOr<String>("InvoiceNumber", "Unknown Invoice"), Amount = p.GetValueOr<decimal>("Amount", 0.00M), InvoiceID = p.GetValueOr<Guid?>("InvoiceID", null), BalanceTitle = "Schedule (of another Invoice owned by selected Person)", BalanceType = p.GetValueOr<Guid?>("OwnerID", null), Family = p.GetValueOr<Guid?>("FamilyID", null), RoundingRule = "NORMAL_ROUNDING", StartDate = DateTime.Now.ToProperString() });
				return state;
			}
		}
		public StateConfiguration PayBalance
		{
			get
			{
				StateConfiguration state = new StateConfiguration();
				state.Command = "PayBalance";
				state.LayoutCommand = "PayBalanceForm";
				state.Label = LabelConfiguration.TextAndIconAndQtip("Pay Balance", "tw-icon-payment", "Pay remaining balance on all selected invoices");
				// Selection is optional, so the action also runs with no rows selected.
				state.Selection = new SelectionConfiguration() { Required = false, EnableOn = false, Type = SelectionType.All };
				state.PropertyName = "PayBalance";
				state.CanAcceptSelectAll = true;
				state.Method = MethodConfiguration.LambdaMethod(p =>
				{
					List<Invoice.Full> ids = p.GetValueOr<List<Invoice.Full>>("PayBalance", null);
					// With no selected invoices, this uses the current user's family invoices that
					// match the grid's query modifiers, taken from PagedData.
					if (ids == null || ids.Count == 0)
					{ ids = Invoice.App.GetFamilyInvoicesForCurrentUser(p.GetQueryModifiers()).PagedData; }
					bool show_payment_info = false;
					List<Guid> invoice_ids = ids.Select(x => x.InvoiceID).ToList();
					// Invoices are reloaded by ID and only those with a balance above zero are
					// kept.
					List<Invoice.Full> loaded_invoices = Invoice.App.SearchForIDs(invoice_ids, null).Where(x => x.Balance > 0.00M).ToList();
					// Each planned invoice takes its plan's ExternalPaymentProfileID. A plan that
					// has one counts as automatic payment.
					foreach (var plan_invoice in loaded_invoices.Where(x => x.PaymentPlanID != null)) plan_invoice.PaymentPlanExternalPaymentProfileID = PaymentPlan.App.Get(plan_invoice.PaymentPlanID.Value).ExternalPaymentProfileID;
					// With nothing to pay, the form gets only the NoOutstandingInvoices flag and
					// no family lookup runs.
					if (loaded_invoices.Count == 0) { p["NoOutstandingInvoices"] = true; return p; }
					List<Invoice.Full> already_on_auto_pay = loaded_invoices.Where(x => x.PaymentPlanID != null && x.PaymentPlanExternalPaymentProfileID != null).ToList();
					decimal sub_total = 0.00M;
					decimal ach_fee = 0.00M;
					decimal cc_fee = 0.00M;

					p["AlreadyOnAutoPay"] = already_on_auto_pay;
					p["ShowAlreadyOnAutoPay"] = already_on_auto_pay.Count > 0;
					// Only plans without an external payment profile are collected here for the
					// payment form. Invoices on automatic payment are listed through
					// AlreadyOnAutoPay instead.
					List<Guid> payment_plan_ids = loaded_invoices.Where(x => x.PaymentPlanID != null && x.PaymentPlanExternalPaymentProfileID == null).Select(x => x.PaymentPlanID.Value).ToList();

					// The family comes from the first selected invoice that has one, not from the
					// reloaded invoices.
					if (ids.Where(x => x.FamilyID != null).Count() == 0) throw new Exception("Unable to locate Account (Family) Record for Invoice");
					Guid family_id = ids.Where(x => x.FamilyID != null).Select(x => x.FamilyID.Value).FirstOrDefault();
					List<PaymentPlan.Full> payment_plans = PaymentPlan.App.GetByFamilyID(family_id, null).PagedData;
					// This runs when the family has no plans or any payable invoice lacks a plan.
					// The default plan is added to the list once, and each unplanned invoice is
					// assigned to it.
					if (payment_plans == null || payment_plans.Count == 0 || loaded_invoices.Where(x => x.PaymentPlanID == null).Count() > 0)
					{
						if (payment_plans == null) payment_plans = new List<PaymentPlan.Full>();
						PaymentPlan.Full default_plan = PaymentPlan.App.GetDefault(family_id);
						if (!payment_plans.Select(x => x.PaymentPlanID).Contains(default_plan.PaymentPlanID)) payment_plans.Add(default_plan);
						foreach (var invoice_to_update in loaded_invoices.Where(x => x.PaymentPlanID == null))
						{
							invoice_to_update.PaymentPlanID = default_plan.PaymentPlanID;
							// This saves the invoice with its new plan. A failed save throws, so
							// later invoices are not updated.
							var results = GalsanexCrudApplicationLogic<Invoice, Data.tw_Invoice, Invoice.Full, Guid, Invoice.App>.Update(invoice_to_update);
							if (results.WasSuccessful) payment_plan_ids.Add(invoice_to_update.PaymentPlanID.Value);
							if (!results.WasSuccessful) throw results.MakeNiceException();
						}
					}
					if (payment_plans != null)
					{
						// This keeps only plans that hold a payable invoice and have no external
						// profile.
						payment_plans = payment_plans.Where(x => payment_plan_ids.Contains(x.PaymentPlanID)).ToList();
						foreach (PaymentPlan.Full plan in payment_plans)
						{

							plan.PaymentPlanInvoices = loaded_invoices.Where(x => x.PaymentPlanID == plan.PaymentPlanID).ToList();
							if (plan.PaymentPlanInvoices.Count > 0) show_payment_info = true;
							// This flag is set only when at least one plan remains.
							p["ForceSavePaymentMethod"] = false;
							// The plan amount is the sum of its invoices' balances. Invoices of 40
							// and 60 give 100, and an ACH fee of 3 from CalculateFee makes
							// PayACHTotal 103.
							decimal plan_amount = plan.PaymentPlanInvoices.Sum(x => x.Balance);
							decimal ach_fee_total = PaymentPlanPolicy.App.CalculateFee(plan.ACHFlatFee, plan.ACHPercentage, plan_amount);
							plan.ACHFeeSummary = PaymentPlanPolicy.App.BuildFeeString(plan.ACHFlatFee, plan.ACHPercentage, plan_amount);
							decimal cc_fee_total = PaymentPlanPolicy.App.CalculateFee(plan.CreditCardFlatFee, plan.CreditCardPercentage, plan_amount);
							plan.CCFeeSummary = PaymentPlanPolicy.App.BuildFeeString(plan.CreditCardFlatFee, plan.CreditCardPercentage, plan_amount);
							if (ach_fee_total > 0.00M || cc_fee_total > 0.00M) plan.HasFees = true;
							// A plan with a zero amount adds nothing to the totals and gets no pay
							// totals.
							if (plan_amount > 0.00M)
							{
								ach_fee += ach_fee_total;
								cc_fee += cc_fee_total;
								plan.PayACHTotal = ach_fee_total + plan_amount;
								plan.PayCCTotal = cc_fee_total + plan_amount;
								sub_total += plan_amount;
							}
						}
					}
					p["PaymentPlans"] = payment_plans;
					p["PaySubTotal"] = sub_total;
					p["PayACHFees"] = ach_fee;
					p["PayCCFees"] = cc_fee;
					// The amounts to charge are the sums of each plan's pay totals, one for ACH
					// and one for credit card.
					p["PayACHAmount"] = payment_plans.Sum(x => x.PayACHTotal);
					p["PayCCAmount"] = payment_plans.Sum(x => x.PayCCTotal);
					p["ShowPaymentInfo"] = show_payment_info;
					p["ShowPayPlanFees"] = false;
					return p;
				});
				return state;
			}
		}
	}
}
