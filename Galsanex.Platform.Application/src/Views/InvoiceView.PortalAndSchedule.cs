/*
 * Builds the invoice view's portal, print, payment-schedule and payment screens and actions as
 * state and action configurations. Most entries only bind a command and layout to a static method
 * on Invoice.App or another App class, which does the work. Three lambdas carry their logic
 * inline. Deleting needs a typed passphrase. Replacing a schedule deletes the invoice's schedules
 * and copies another invoice's inside one transaction. Paying a balance gathers plan invoice
 * balances and processing fees, charges them as one payment, may save the payment method, then
 * finalizes or voids the charge and commits only when every step succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Admin;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Platform.Application.Data;
using System.Web;
namespace Galsanex.Platform.Application.Views
{
	public partial class InvoiceView : CrudViewBaseSimple<Invoice, Invoice.Full, Invoice.App, tw_Invoice, Guid>
	{		
		/// <summary>
		/// Portal read view of the selected invoice, loaded through Invoice.App.GetWithOverdue
		/// instead of the Get used by the schedule action below.
		/// </summary>
		public StateConfiguration PortalView
		{
			get
			{
				return new StateConfiguration
				{
					Command = "PortalView",
					LayoutCommand = "PortalViewForm",
					Label = LabelConfiguration.TextAndIcon("View", "tw-icon-quick-view"),
					Selection = SelectionConfiguration.RequiredAndEnableOn(),
					Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "GetWithOverdue")

				};
			}
		}
		/// <summary>
		/// Past-invoice grid for the current user's family; PortalGrid below lists the family's
		/// invoices through a separate App method.
		/// </summary>
		public StateConfiguration PortalArchiveGrid
		{
			get
			{
				return new StateConfiguration
				{
					Command = "PortalArchiveGrid",
					LayoutCommand = "PortalArchiveGridForm",
					Label = LabelConfiguration.TextAndIcon("Past Invoices", "tw-icon-credit-card"),
					OperatingOnTypes = new List<Type> { typeof(Invoice) },
					Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "GetFamilyPastInvoicesForCurrentUser")
				};
			}
		}



		public StateConfiguration PortalGrid
		{
			get
			{
				return new StateConfiguration
				{
					Command = "PortalGrid",
					LayoutCommand = "PortalGridForm",
					Label = LabelConfiguration.TextAndIcon("Invoices", "tw-icon-credit-card"),
					OperatingOnTypes = new List<Type> { typeof(Donation), typeof(Invoice), typeof(MultiPartFormRequest) },
					Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "GetFamilyInvoicesForCurrentUser")
				};
			}
		}
		/// <summary>
		/// Lists only the logged-in user's own invoices in the USERGRID layout.
		/// </summary>
		public StateConfiguration PopulateForUser
		{
			get
			{
				return new StateConfiguration
				{
					Command = "POPULATEFORUSER",
					LayoutCommand = "USERGRID",
					Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "GetInvoicesForCurrentUser"),
					Label = LabelConfiguration.TextOnly("Your Invoices"),
				};
			}
		}
		/// <summary>
		/// Starts from the base New state and changes only its date handling and loader, so its
		/// other settings still come from the base view.
		/// </summary>
		public override StateConfiguration New 
		{ 
			get 
			{ 
				var state = base.New;
				// Dates on a new invoice keep the values as entered and are not shifted by the
				// client's UTC offset.
				state.DoNotConvertDatesForClientUtcOffset = true;
				// New invoices are prepared by NewAdHoc rather than the base view's default
				// loader.
				state.Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), nameof(Invoice.App.NewAdHoc));
				return state; 
			} 
		}

		/// <summary>A new invoice is saved as a change is (SaveChange): its owner from the person chosen, with its line items.</summary>
		public override MethodConfiguration SaveNewMethodConfiguration => SaveChange.Method;

		/// <summary>
		/// Reuses Edit.Method, so the print form loads the same invoice data as the edit form; the
		/// first row is selected when none is chosen.
		/// </summary>
		public StateConfiguration Print
		{
			get
			{
				return new StateConfiguration
				{
					Command = "PRINT",
					LayoutCommand = "PRINTFORM",
					Method = Edit.Method,
					Label = LabelConfiguration.TextAndIcon("Print Invoice", "tw-icon-print"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
				};
			}
		}
		public ActionConfiguration DoConfirmedDelete
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "DoConfirmedDelete",
					Label = LabelConfiguration.TextAndIconAndQtip("Delete", "tw-icon-delete", "Delete the invoice"),
					Close = true,
					CausesDataChange = true,
					OperatingOnTypes = new List<Type> { typeof(Invoice) },
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						// Errors are added to this collection and returned to the form; nothing is
						// thrown.
						var result = ValidationResultCollection.Success;

						
						var invoiceID = p.GetValueOr<Guid?>("InvoiceID");
						var deletetext = p.GetValueOr<string>("DeleteConfirmText");
						// Without an InvoiceID the passphrase is not checked and only the error is
						// returned.
						if (invoiceID == null) { result.AddResult("", "Unable to locate Invoice Record"); }
						else
						{
							// The comparison ignores case: "DELETE", "Delete" and "delete" all
							// pass. A null or empty text falls to the error branch.
							if (deletetext?.ToLower() == "delete")
                            {
								// The delete's own validation results are merged in, so a refused
								// delete reaches the user through the same collection.
								result += Invoice.App.Delete(invoiceID.Value, true);
                            }
                            else
                            {
								result.AddResult("", "Confirm Deletion of Invoice by Typing the passphrase ('DELETE')");
                            }

                        }
						return result;
					})
				};
			}
		}
		public ActionConfiguration Refresh
		{
			get
			{
				// Refresh = true asks the client to reload; the lambda does no work of its own and
				// returns only a status message object.
				return new ActionConfiguration
				{
					Command = "Refresh",
					Label = LabelConfiguration.TextAndIconAndQtip("Refresh", "tw-icon-refresh", "Literally just refresh the page"),
					Refresh = true,
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						return new { StatusMessage = "a" };
					})
				};
			}
		}
		/// <summary>
		/// The whole credit calculation runs in Invoice.App.ApplyAvailableCredit; this action
		/// closes the form and clears its dirty flag afterwards.
		/// </summary>
		public ActionConfiguration DoApplyAvailableCredit
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "DoApplyAvailableCredit",
					Label = LabelConfiguration.TextAndIconAndQtip("Save", "tw-icon-saveandclose", "Apply the available credit as specified"),
					Close = true,
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					ResetDirty = true,
					CausesDataChange = true,
					OperatingOnTypes = new List<Type> { typeof(Invoice) },
					Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "ApplyAvailableCredit")
				};
			}
		}
		public ActionConfiguration DoSplit
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "DoSplit",
					Label = LabelConfiguration.TextAndIconAndQtip("Split", "tw-icon-saveandclose", "Split the invoice!"),
					OperatingOnTypes = new List<Type> { typeof(Invoice) },
					CausesDataChange = true,
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Close = true,
					ResetDirty = true,
					Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "Split")
				};
			}
		}
		/// <summary>
		/// Only the copy-from-another-invoice choice changes data; the old schedule is replaced
		/// only if all deletes and the copy succeed.
		/// </summary>
		public ActionConfiguration SaveReplacePaymentSchedule
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "SaveReplacePaymentSchedule",
					Label = LabelConfiguration.TextAndIconAndQtip("Save and Back", "tw-icon-saveandclose", "Save the new payment schedule to the invoice. The existing schedule will be replaced with the one you have built below."),
					OperatingOnTypes = new List<Type> { typeof(Invoice) },
					CausesDataChange = true,
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Close = true,
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						var result = ValidationResultCollection.Success;
						var invoiceID = p.GetValueOr<Guid?>("InvoiceID");
						// A missing InvoiceID is recorded but execution continues; the
						// WasSuccessful check further down keeps invoiceID.Value from being read.
						if (invoiceID== null)
                        {
							result.AddResult("Invoice Record", "Unable to locate the Invoice Record");
                        }
						var paymentScheduleTypeChoice = p.GetValueOr<string>("PaymentScheduleTypeChoice");
						if (PaymentScheduleTypeChoicePickList.IsCopyFromAnotherInvoiceChoice(paymentScheduleTypeChoice))
                        {
							var invoiceToCopyFrom = p.GetValueOr<Guid?>("PaymentScheduleToCopyInvoiceID");
							if (invoiceToCopyFrom == null)
                            {
								// Both missing IDs can be reported together, because each check
								// adds to the same result before any work starts.
								result.AddResult("Invoice to Copy From", "Select an invoice to copy from");      
                            }
							if (result.WasSuccessful)
                            {
								var invoice = Invoice.App.Get(invoiceID.Value);

								// The existing schedules are read before the transaction opens;
								// the deletes and the insert below then run inside it.
								var existingPaymentSchedules = PaymentSchedule.App.GetByInvoiceID(invoice.InvoiceID).PagedData;							
								

								using(var scope = TransactionHelper.NewReadCommitted())
                                {
									foreach(var paymentScheduleFull in existingPaymentSchedules)
                                    {
										// Stops at the first failed delete, so later schedules are
										// not touched after an error.
										if (result.WasSuccessful == false) { break; }										
										result += PaymentSchedule.App.Delete(paymentScheduleFull.PaymentScheduleID, true);

									}
									if (result.WasSuccessful)
									{
										// Form values not supplied default to today's date string,
										// an unweighted schedule, rounding to 0 and
										// NORMAL_ROUNDING.
										result += PaymentSchedule.App.NewFromInvoice
										(
											invoice,
											invoiceToCopyFrom.Value,
											p.GetValueOr<string>("PaymentScheduleDateChoice", DateTime.Now.ToProperString()),
											p.GetValueOr<bool>("WeightedSchedule", false),
											p.GetValueOr<decimal>("RoundToNearest",0),
											p.GetValueOr<string>("RoundingChoice", "NORMAL_ROUNDING")											
										);
									}
									// If any delete or the copy failed, Complete is skipped and
									// the scope ends uncommitted, so the invoice keeps its old
									// schedule.
									if (result.WasSuccessful)
                                    {
										scope.Complete();
                                    }
								}
							
                            }
                        }
						else if (paymentScheduleTypeChoice == "Paid all on one Date")
                        {
							result.AddResult("", "Not implemented Yet");
                        }
						return result;
					})
				};
			}
		}
		public StateConfiguration PaymentInformation
		{
			get
			{
				return new StateConfiguration
				{
					Command = "PAYMENTINFORMATION",
					LayoutCommand = "PAYMENTINFORMATIONFORM",
					OperatingOnTypes = new List<Type> { typeof(Invoice), typeof(PaymentAppliedToInvoice), typeof(Payment) },
					Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "GetPaymentInformation")
				};
			}
		}
		public ActionConfiguration RemoveFromPaymentPlan
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "RemoveFromPaymentPlan",
					Label = LabelConfiguration.TextAndIcon("Remove from Plan", "tw-icon-remove"),
					OperatingOnTypes = new List<Type> { typeof(Invoice) },
					CausesDataChange = true,
					Selection = SelectionConfiguration.RequiredAndEnableOn(),
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						var result = ValidationResultCollection.Success;



						return result;
					})
				};
			}
		}
		/// <summary>
		/// Pays every plan invoice with a positive balance, plus one processing-fee invoice per
		/// plan, as one payment, all inside one read-committed scope.
		/// </summary>
		public ActionConfiguration DoPayBalance
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "DoPayBalance",
					Label = LabelConfiguration.TextAndIcon("Save Payment Plan", "tw-icon-saveandclose"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Close = true,
					ResetDirty = true,
					CausesDataChange = true, OperatingOnTypes = new List<Type> { typeof(Invoice) },
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						using (var scope = TransactionHelper.NewReadCommitted())
						{
							// Missing payment options or plans throw instead of returning a
							// validation result.
							var paymentRecord = p.GetValueOr<PaymentOptionsShape>("PaymentOptions",null) ?? throw new Exception("Unable to locate payment record");
							var paymentplans = p.GetValueOr<List<PaymentPlan.Full>>("PaymentPlans",null) ?? throw new Exception("No Payment Plans");
							var confirmed = p.GetValueOr<bool?>("Confirmed", null);
							var selectedPaymentType = p.GetValueOr<string>("SelectedPaymentType");

							// The payment is recorded against the first plan's first invoice. When
							// anything is charged, that plan must have an invoice.
							var baseTuitionInvoice = paymentplans.Select(x => x.PaymentPlanInvoices.FirstOrDefault()).FirstOrDefault();

							/// The Dictionary Key is an Invoice ID. The value is the amount to pay on that invoice.
							var amountsToInvoice = new Dictionary<Guid, decimal>();

							var user = Person.App.GetLoggedInPerson();

							foreach (var plan in paymentplans)
							{
								// Unpaid balances keyed by invoice number, passed to the fee
								// calculation for this plan.
								var invoices = new Dictionary<string, decimal>();

								foreach (var invoice in plan.PaymentPlanInvoices)
								{
									// Invoices with a zero or negative balance are neither paid
									// nor counted toward the fee.
									if (invoice.Balance > 0)
									{
										// Dictionary.Add throws on a repeated key, so each invoice
										// ID may appear in only one plan.
										amountsToInvoice.Add(invoice.InvoiceID, invoice.Balance);
										invoices.Add(invoice.InvoiceNumber, invoice.Balance);
									}
								}

								// A fee invoice is requested only for a plan with at least one
								// unpaid invoice; a null result adds no fee.
								if (invoices.Count > 0)
								{
									var invoice = PaymentPlanPolicy.App.CreateProcessingFeeInvoice(plan.PaymentPlanPolicyID.Value, selectedPaymentType, paymentRecord.ExternalPaymentProfileID, user.PersonID, invoices, user.Firstname, user.Lastname, plan.FamilyID, plan.PaymentPlanID);
									if (invoice != null)
										amountsToInvoice.Add(invoice.InvoiceID, invoice.Amount);
								}
							}







							FinalizeAuthNetTransactionPayload finalizeObj = null;
							var authNetPayload = new AuthnetCustomerProfileTransaction();
							// For a stored method, the gateway customer and payment profile IDs
							// are copied from the saved profile onto the payment record before
							// charging.
							if (paymentRecord.OnlinePaymentType == "Saved Payment Method" && paymentRecord.ExternalPaymentProfileID.HasValue)
							{

								var x = ExternalPaymentProfile.App.GetFull(paymentRecord.ExternalPaymentProfileID.Value);
								paymentRecord.CustomerProfileID = x.CustomerProfileID;
								paymentRecord.PaymentProfileID = x.PaymentProfileID;
							}


							var result = ValidationResultCollection.Success;
							// Example: balances 100 and 0 plus a fee invoice of 3 give {A:100,
							// fee:3} and a total of 103.
							var totalAmount = amountsToInvoice.Sum(x => x.Value);
							// When nothing is owed, no charge is attempted, finalizeObj stays null
							// and only a successful empty result is returned.
							if (totalAmount > 0)
                            {
								// One payment for the whole total, split across invoices by
								// amountsToInvoice; finalizeObj receives what is needed to
								// finalize or void the charge later.
								result = Payment.App.ApplyNewPaymentToInvoice
								(
									out finalizeObj,
									amountsToInvoice.Sum(x => x.Value),
									baseTuitionInvoice.InvoiceID,
									baseTuitionInvoice.OwnerID,
									baseTuitionInvoice.OwnerSystemClassID,
									paymentRecord.OnlinePaymentType,
									null,
									paymentRecord.AsPaymentTypeCreditCardFull,
									null,
									null,
									null,
									paymentRecord.AsOnlineECheck,
									DateTime.Now,
									"",
									"Description",
									paymentRecord.AsPaymentTypeExternalFull,
									amountsToInvoice,
									baseTuitionInvoice.InvoiceNumber,
									false
								);
							}
							
							ExternalPaymentProfile.Full externalPaymentProfile = null;
							// The method is saved only for a new card or eCheck after the charge
							// succeeded, and before finalizing, so a failure here still voids the
							// charge.
							if (result.WasSuccessful && paymentRecord.SavePaymentMethodForLater && (paymentRecord.OnlinePaymentType == "Credit Card" || paymentRecord.OnlinePaymentType == "eCheck"))
							{

								result += ExternalCustomerProfile.App.GetOrCreateWithPaymentObject(ref authNetPayload, user.PersonID, paymentRecord, out externalPaymentProfile);
								if (result.WasSuccessful)
								{
									if (externalPaymentProfile == null) { result.AddResult("", "Could not find the saved payment profile"); }
									else
									{

										// The record is switched to the saved profile, so it now
										// refers to the stored method instead of the raw card or
										// eCheck details.
										paymentRecord.ExternalPaymentProfileID = externalPaymentProfile.ExternalPaymentProfileID;
										paymentRecord.OnlinePaymentType = "Saved Payment Method";
										paymentRecord.PaymentProfileID = externalPaymentProfile.PaymentProfileID;
										paymentRecord.CustomerProfileID = externalPaymentProfile.CustomerProfileID;
									}
								}
							}

							// The pending charge is finalized only if every earlier step
							// succeeded; otherwise it is voided, so a failed save does not leave a
							// captured payment.
							if (finalizeObj != null)
							{
								if (result.WasSuccessful)
								{
									result += Payment.App.FinalizeAuthnetTransaction(finalizeObj);
								}
								else
								{
									/// Here we are pretty sure that our payment didn't work. Void any attempted transactions.
									Payment.App.VoidAuthnetTransaction(finalizeObj);

								}
							}
							// On failure, the collected errors are attached to any gateway
							// transaction begun while saving the profile, and that transaction is
							// cancelled.
							if (result.WasSuccessful == false && authNetPayload != null && authNetPayload.Transaction != null)
							{
								authNetPayload.Transaction.Result = authNetPayload.Transaction.Result ?? new ValidationResultCollection();
								authNetPayload.Transaction.Result += result;
								authNetPayload.CancelTransaction();
							}

							// Committing last keeps database changes in step with the finalized
							// charge; on failure the scope ends uncommitted.
							if (result.WasSuccessful)
								scope.Complete();

							return result;
						}
					})
				};
			}
		}
	}
}
