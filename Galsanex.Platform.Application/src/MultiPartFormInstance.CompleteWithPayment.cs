using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportNew.MultiPartForms;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Admin;
using System.Transactions;
using Galsanex.Common.Admin.Views;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;

namespace Galsanex.Platform.Application {
    /// <summary>
    /// Represents the platform's version of MultiPartFormInstance.
    /// </summary>
    public partial class MultiPartFormInstance : GalsanexPlatformObject<MultiPartFormInstance, tw_MultiPartFormInstance> {
        /// <summary>
        /// Provides coordination for bigger scale operations that interact with MultiPartFormInstance.
        /// </summary>
        public partial class App : GalsanexCrudApplicationLogic<MultiPartFormInstance, tw_MultiPartFormInstance, MultiPartFormInstance.Full, Guid, MultiPartFormInstance.App> {
            /// <summary>
            /// Completes the MPF, creates its invoices and fees, applies the payment and stores the completion report.
            /// </summary>
            public static ValidationResultCollection CompleteWithPayment(Guid MultiPartFormInstanceID, string ResponsiblePersoneSignature, PaymentOptionsShape PaymentOptions, bool HelpCoverCosts, string GivingName, decimal? AmountToDonate, Guid? DonorProfileID, Guid? PersonIDForDonationParentID, bool ResponsiblePersonSignatureIsOffline) {
                var lp = Person.App.GetLoggedInPerson();
                // Invoices and families are resolved from this person, so a login without a Person
                // throws before anything is written.
                if (lp == null) throw new Exception("You must be logged-in AND have a Person tied to your login to use this function!");
                MultiPartFormInstance MultiPartFormInstance = null;
                var r = ValidationResultCollection.Success;
                var pd = new ParameterDictionary();
                var leadContractFull = default(LeadContract.Full);
                var leadApplicationFull = default(LeadApplication.Full);
                MultiPartFormFeeStructure mpffs = null;
                var listPaymentScheduleFull = new List<PaymentSchedule.Full>();
                PaymentPlanPolicy ppp = null;
                FinalizeAuthNetTransactionPayload finalizeannualpaymentplanpayload = null;
                string invoicenumbers = "";
                // Keyed by invoice number. Its amounts are the base for the processing fee and are
                // never reduced by credit. Dictionary.Add throws on a duplicate key, so each
                // invoice may be added only once.
                var dictInvoicesSubmittedToPay = new Dictionary<string, decimal>();
                // Keyed by invoice ID. These are the amounts actually charged or paid with credit.
                // Account credit reduces the values in place, and the donation and processing fee
                // invoices are added here only.
                var dictInvoicesActivePaymentPlanOnly = new Dictionary<Guid, decimal>();
                var customerProfileTransaction = new AuthnetCustomerProfileTransaction();
                // Everything inside this scope, including App.Complete, is committed only if r is
                // still successful when the scope ends. An exception thrown inside rolls back
                // every write made so far.
                using (System.Transactions.TransactionScope ts = TransactionHelper.NewReadCommitted())
                {
                    //create the payload object so we don't have to create and insert if only one invoice payment
                    FinalizeAuthNetTransactionPayload finalizepayload = null;

                    MPFHelper.PutProgress(2);

                    //if we haven't failed ye
                    r += App.Complete(MultiPartFormInstanceID, ResponsiblePersoneSignature, ClientSettingsHelper.ClientNow(), ResponsiblePersonSignatureIsOffline);
                    // Nothing after this runs unless the form itself completed.
                    if (r.WasSuccessful) {
                        //get our instance object
                        MultiPartFormInstance = MultiPartFormInstance.App.Get(MultiPartFormInstanceID);

                        //if this is a contract, set the completed on to null and let the 
                        //PortalMPFHelperImpl.ProcessContract do it as there are more steps that need to take place on LeadContract
                        //else, just mark as completed now
                        leadContractFull = LeadContract.App.GetByMultiPartFormInstanceID(MultiPartFormInstance.MultiPartFormInstanceID).FirstOrDefault();
                        // For a contract, CompletedOn is set only once every required signature is
                        // in. Otherwise it stays null, and contract processing sets it later.
                        if (leadContractFull != null) {
                            var isContractComplete = leadContractFull != null && LeadContract.App.CheckIfContractHasRequiredSignaturesAndAllCompleted(leadContractFull.LeadContractID);
                            MultiPartFormInstance.CompletedOn = leadContractFull != null && isContractComplete ? ClientSettingsHelper.ClientNow().ToProperString() : null;
                        } else
                            MultiPartFormInstance.CompletedOn = ClientSettingsHelper.ClientNow().ToProperString();
                        // This saves the CompletedOn chosen above before any invoices are made.
                        r += Update(MultiPartFormInstance);

                        //convert the data in the client API to something we can utilize here
                        if (r.WasSuccessful && PaymentOptions.PaymentMode == "AuthorizeNet" && PaymentOptions.SavePaymentMethodForLater && (PaymentOptions.OnlinePaymentType == "Credit Card" || PaymentOptions.OnlinePaymentType == "eCheck")) {
                            // A card or eCheck that should be saved is turned into a saved
                            // profile, and the options are rewritten to charge that profile.
                            // customerProfileTransaction is passed by ref so its hold can be
                            // cancelled if anything later fails.
                            ExternalPaymentProfile.Full savedPaymentProfile = null;
                            r += ExternalCustomerProfile.App.GetOrCreateWithPaymentObject(ref customerProfileTransaction, lp.PersonID, PaymentOptions, out savedPaymentProfile);
                            if (r.WasSuccessful) {
                                if (savedPaymentProfile == null) {
                                    // A profile call that succeeds but returns no profile is
                                    // treated as a failure.
                                    r.AddResult("", "Could not find the saved payment profile");
                                } else {
                                    PaymentOptions.ExternalPaymentProfileID = savedPaymentProfile.ExternalPaymentProfileID;
                                    // The processing fee step relies on this value to look up the
                                    // real payment type from the saved profile.
                                    PaymentOptions.OnlinePaymentType = "Saved Payment Method";
                                    PaymentOptions.PaymentProfileID = savedPaymentProfile.PaymentProfileID;
                                    PaymentOptions.CustomerProfileID = savedPaymentProfile.CustomerProfileID;
                                }
                            }
                        }

                        // ppp is loaded here for the tuition invoice and loaded again before the
                        // processing fee is priced.
                        if (r.WasSuccessful) {
                            //payment plan policy, if used
                            if (PaymentOptions.PaymentPlanPolicyID.HasValue)
                                ppp = PaymentPlanPolicy.App.Get(PaymentOptions.PaymentPlanPolicyID.Value);

                            //invoice setup.  there can potentially be an invoice and an insurance invoice
                            Invoice.Full invoice = null, insuranceinvoice = null;
                            var userConfigValuesSetupRequired = false;

                            //does this payment have a contract?
                            //if this payment has a contract, we need to create an invoice, and potentially create family to link the invoice to
                            leadContractFull = LeadContract.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID).FirstOrDefault();
                            if (leadContractFull != null) {
                                var lfull = Lead.App.GetFull(leadContractFull.LeadID);
                                MPFHelper.PutProgress(3);
                                // The cast requires the contract to have a ResponsiblePersonID; a
                                // null value throws here. ppp is passed in so the tuition invoice
                                // reflects the chosen plan. userConfigValuesSetupRequired comes
                                // back true when the plan setup has to wait.
                                invoice = Invoice.App.CreateTuitionInvoice(out insuranceinvoice, leadContractFull.LeadContractID, (Guid)leadContractFull.ResponsiblePersonID, ppp, out userConfigValuesSetupRequired);

                                //set the line items on the invoice
                                r += Invoice.App.Update(invoice, invoice.LineItems);
                                if (r.WasSuccessful) {
                                    r += PaymentSchedule.App.AddPaymentScheduleToInvoice(invoice);
                                }

                                //get our invoice numbers string for payment messages.
                                listPaymentScheduleFull = invoice.PaymentSchedules;
                                // The tuition invoice number starts the list, and later invoice
                                // numbers are appended after a comma.
                                invoicenumbers += invoice.InvoiceNumber;

                                //check for the insurance 
                                if (r.WasSuccessful && insuranceinvoice != null) {
                                    r += Invoice.App.Update(insuranceinvoice, insuranceinvoice.LineItems);
                                    if (r.WasSuccessful) {
                                        r += PaymentSchedule.App.AddPaymentScheduleToInvoice(insuranceinvoice);
                                    }
                                    //Join InformationalJoin object
                                    if (r.WasSuccessful) {
                                        r += InformationalJoin.App.NewInformationalJoin("Insurance For", invoice.InvoiceID, invoice.GetSystemClassId(), insuranceinvoice.InvoiceID, insuranceinvoice.GetSystemClassId(),
                                            "Tuition insurance => tuition for " + lfull.Firstname + " " + lfull.Lastname + " during " + lfull.SuperTermTitle);
                                    }

                                    //if any invoices are past due, let's pay them
                                    if (insuranceinvoice.DueDate.ToDateTime() <= DateTime.Now) {
                                        // Tuition insurance that is already due is paid in this
                                        // submission. Insurance due later is left to its own
                                        // schedule.
                                        dictInvoicesActivePaymentPlanOnly.Add(insuranceinvoice.InvoiceID, insuranceinvoice.Amount);
                                        dictInvoicesSubmittedToPay.Add(insuranceinvoice.InvoiceNumber, insuranceinvoice.Amount);
                                    }
                                }

                                //save to our "contract" wrapper
                                if (r.WasSuccessful) {
                                    // The invoices are linked to the contract only after they have
                                    // saved successfully.
                                    leadContractFull.InvoiceID = invoice.InvoiceID;
                                    if (insuranceinvoice != null)
                                        leadContractFull.TuitionInsuranceInvoiceID = insuranceinvoice.InvoiceID;
                                    r += LeadContract.App.Update(leadContractFull);
                                }

                                //Join InformationalJoin object
                                if (r.WasSuccessful) {
                                    r += InformationalJoin.App.NewInformationalJoin("Invoice For", invoice.InvoiceID, invoice.GetSystemClassId(), LeadContract.App.GetOrCreatePersonIDForLeadContract(leadContractFull.LeadContractID, -1), new Person().GetSystemClassId(),
                                        string.Format("Tuition invoice for {0} {1} during {2} => person", lfull.Firstname, lfull.Lastname, lfull.SuperTermTitle));
                                }

                                //Join InformationalJoin object
                                if (r.WasSuccessful) {
                                    r += InformationalJoin.App.NewInformationalJoin("Invoice For", invoice.InvoiceID, invoice.GetSystemClassId(), leadContractFull.LeadContractID, leadContractFull.GetSystemClassId(),
                                        string.Format("Tuition invoice for {0} {1} during {2} => contract", lfull.Firstname, lfull.Lastname, lfull.SuperTermTitle));
                                }


                                //if payment plan policy has been set up -> either create or get the payment plan for the person's family
                                if (PaymentOptions.PaymentPlanPolicyID.HasValue && !userConfigValuesSetupRequired) {
                                    if (r.WasSuccessful) {
                                        // The family is found from the contract's responsible
                                        // person, or the logged-in person if none is set. Failing
                                        // that, one is taken or created from the lead's claimed
                                        // contract, then from the person alone.
                                        var family = Family.App.GetForResponsiblePerson(leadContractFull.ResponsiblePersonID ?? lp.PersonID);
                                        if (family == null && leadContractFull != null)
                                            family = Family.App.GetOrCreateFamilyForLeadWithClaimedContract(leadContractFull.LeadID, leadContractFull.ResponsiblePersonID ?? lp.PersonID);
                                        if (family == null)
                                            family = Family.App.GetOrCreateFamilyForPersonID(leadContractFull.ResponsiblePersonID ?? lp.PersonID);


                                        //this guy does all the fancy work of getting a payment plan (creating one if needed)
                                        if (family != null) {
                                            var paymentplanfull = default(PaymentPlan.Full);
                                            // This may return a payload for a charge on the annual
                                            // plan. That charge is finalized or voided further
                                            // down, together with the main payment.
                                            r += PaymentPlan.App.GetOrCreateForFamily(out finalizeannualpaymentplanpayload, out paymentplanfull, PaymentOptions.PaymentPlanPolicyID.Value, family.FamilyID, invoice.InvoiceID, PaymentOptions.ExternalPaymentProfileID, null, "Tuition", invoice.Amount, true, PaymentOptions.PaymentMode == "Offline", invoice.InvoiceNumber);

                                            if (paymentplanfull == null) {
                                                r.AddResult("PaymentPlan", "An error occured while created the payment plan");
                                            }
                                            if (r.WasSuccessful && finalizeannualpaymentplanpayload != null)
                                                pd.Add("Charge to JalmeVo Payments ", string.Format("{0:C2}", finalizeannualpaymentplanpayload.Amount));


                                            //let's set our PaymentPlan's id for the invoice in play
                                            if (paymentplanfull != null && invoice != null)
                                                invoice.PaymentPlanID = paymentplanfull.PaymentPlanID;
                                            // The insurance invoice is saved here. The tuition
                                            // invoice's PaymentPlanID and any later DisplayNote
                                            // changes are only saved by the update near the end.
                                            if (paymentplanfull != null && insuranceinvoice != null) {
                                                insuranceinvoice.PaymentPlanID = paymentplanfull.PaymentPlanID;
                                                r += Invoice.App.Update(insuranceinvoice);
                                            }
                                        }


                                    }
                                }


                            } else
                                leadApplicationFull = LeadApplication.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID).FirstOrDefault();

                            //create the MPF invoice here no matter what just so we cover "fee associated with this form" properly
                            //doesn't check for anything, just dictates what is on the MPF
                            //calculate the mpf fees
                            if (r.WasSuccessful) {
                                // The fee structure supplies MPFAmount, ContractAmount and
                                // MPFDetails, and it is used even when the form is not a contract.
                                mpffs = GetFeeStructure(MultiPartFormInstanceID, true);

                                // Each fee adds a sentence to this message, which goes with the
                                // payment as its description.
                                var durableDisplayMessageToReturnToAPIs = $"MPF completed by {lp.Firstname} {lp.Lastname}.";

                                if (mpffs != null) {
                                    // A form completed again, after a failed payment or a save for
                                    // later, finds the invoice it is owned by and reuses it. The
                                    // first invoice returned is taken as the MPF invoice.
                                    var listInvoices = Invoice.App.GetByOwnerID(MultiPartFormInstanceID) ?? new List<Invoice>();
                                    // This family is resolved from the logged-in person only. It
                                    // is the family used for the MPF, processing fee, donation and
                                    // payment records.
                                    var family = Family.App.GetForResponsiblePerson(lp.PersonID);
                                    if (family == null && leadContractFull != null)
                                        family = Family.App.GetOrCreateFamilyForLeadWithClaimedContract(leadContractFull.LeadID, lp.PersonID);
                                    if (family == null)
                                        family = Family.App.GetOrCreateFamilyForPersonID(lp.PersonID);

                                    Invoice mpfInvoice = null;
                                    //setup MPF line item fee invoice
                                    //create the overall invoice (but only for existing fees) 
                                    if (mpffs.MPFAmount > 0) {
                                        mpfInvoice = listInvoices.FirstOrDefault();
                                        //if invoice already exists (because of a past payment failure or because of a save for later), then let's delete all the line items
                                        //also, if that invoice has any APPLIED Payments, thrown an exception because it's too late.
                                        if (mpfInvoice != null) {
                                            // This throws instead of adding to r, so the enclosing
                                            // scope is disposed without Complete and the form's
                                            // completion is rolled back too.
                                            if (PaymentAppliedToInvoice.App.GetByInvoiceID(mpfInvoice.InvoiceID).Count > 0) {
                                                throw new Exception("This Form cannot be completed with a payment because it already has an Invoice with an Applied Payment.  Please contact the school to make further payments.");
                                            }

                                            // Old line items are removed so the rebuilt list
                                            // replaces them rather than adding to them. The delete
                                            // results are not added to r.
                                            var mpflineitems = InvoiceLineItem.App.GetByInvoiceID(mpfInvoice.InvoiceID);
                                            foreach (var li in mpflineitems)
                                                InvoiceLineItem.App.Delete(li.InvoiceLineItemID);
                                        }
                                        //if the mpfinvoice doesn't exist, create it now
                                        else {
                                            mpfInvoice = Invoice.App.New(MultiPartFormInstanceID, new MultiPartFormInstance().GetSystemClassId(), "Multi-Page Form");
                                            mpfInvoice = Invoice.App.ApplyAPEInformationToInvoice(lp.PersonID, mpfInvoice);
                                        }
                                        // The invoice total comes from MPFAmount. The line items
                                        // below are built separately, one per entry in MPFDetails.
                                        mpfInvoice.Amount = mpffs.MPFAmount;
                                        mpfInvoice.SubTotal = mpffs.MPFAmount;

                                        if (family != null) {
                                            mpfInvoice.FamilyID = family.FamilyID;
                                        }
                                        mpfInvoice.Terms = "Due on Receipt";
                                        if (leadApplicationFull != null) {
                                            mpfInvoice.InvoiceDescription = $"Application fee for {leadApplicationFull.LeadFirstname} {leadApplicationFull.LeadLastname} ({leadApplicationFull.ProgramTitle} for {leadApplicationFull.SuperTermTitle})";
                                        } else
                                            mpfInvoice.InvoiceDescription = $"MPF Fee: {mpffs.ProcessingFeeNotePublic}";

                                        //setup the invoice line -> in order to do that, we need to do work on every mpf on the form
                                        //we need to first get the pickable donation accounting item
                                        var pickableAccountingItemForgift = AccountingItem.App.GetByInvoiceLineItemType("donation.gift").FirstOrDefault();
                                        // A missing gift accounting item throws, which aborts the
                                        // completion instead of leaving an invoice without an
                                        // accounting item.
                                        if (pickableAccountingItemForgift == null)
                                            throw new Exception("Default Donation Gift Accounting Item not set in tw_AccountingItem. Contact stupport error code: #4864737");

                                        //generate the invoice line items
                                        var listInvoiceLineItems = new List<InvoiceLineItem>();
                                        // Each fee detail becomes one line at quantity 1, booked
                                        // to the donation gift accounting item and its default
                                        // class.
                                        foreach (var exampleitem in mpffs.MPFDetails) {
                                            var mpflineitem = InvoiceLineItem.App.NewWithInvoiceID(mpfInvoice.InvoiceID);
                                            mpflineitem.Description = exampleitem.Text;
                                            mpflineitem.Quantity = 1;
                                            mpflineitem.AccountingItemID = pickableAccountingItemForgift.AccountingItemID;
                                            mpflineitem.AccountingClassID = pickableAccountingItemForgift.DefaultAccountingClassID;
                                            // Only the "$" is stripped before conversion.
                                            // Convert.ToDecimal uses the current culture, so
                                            // "$1,250.00" gives 1250.00 under a US culture. Text
                                            // that is not a number throws and rolls back the
                                            // completion.
                                            var exampleprice = Convert.ToDecimal(exampleitem.Value.Replace("$", ""));
                                            mpflineitem.Rate = exampleprice;
                                            mpflineitem.TotalAmount = exampleprice;

                                            //add this mpfvm's line item to the invoice stack
                                            listInvoiceLineItems.Add(mpflineitem);

                                            //adJOIN a line so the customer knows the correct money they're paying for
                                            durableDisplayMessageToReturnToAPIs += $" {exampleitem.Text}.";
                                        }

                                        //other garbage setup -> if using line items, we are probably using an external payment integration of some sort
                                        var billingnamederived = PaymentOptions.DeriveBillingFirstAndLast();
                                        // Names entered with the payment take priority over the
                                        // logged-in person's names. Existing billing names on a
                                        // reused invoice are kept.
                                        var billingfirst = string.IsNullOrEmpty(billingnamederived.Item1) ? lp.Firstname : billingnamederived.Item1;
                                        var billinglast = string.IsNullOrEmpty(billingnamederived.Item2) ? lp.Lastname : billingnamederived.Item2;
                                        if (string.IsNullOrEmpty(mpfInvoice.BillingFirstName))
                                            mpfInvoice.BillingFirstName = billingfirst;
                                        if (string.IsNullOrEmpty(mpfInvoice.BillingLastName))
                                            mpfInvoice.BillingLastName = billinglast;


                                        //add the address stuff if empty
                                        var personpaymentrelatedaddress = Address.App.GetDefaultForParent(lp.PersonID);
                                        // The address is copied only when the invoice has none,
                                        // and all of its fields are copied together.
                                        if (string.IsNullOrEmpty(mpfInvoice.BillingAddress1)) {
                                            if (personpaymentrelatedaddress != null) {
                                                mpfInvoice.BillingAddress1 = personpaymentrelatedaddress.Address1;
                                                mpfInvoice.BillingAddress2 = personpaymentrelatedaddress.Address2 ?? "";
                                                mpfInvoice.BillingCity = personpaymentrelatedaddress.City;
                                                mpfInvoice.BillingCompany = personpaymentrelatedaddress.Company;
                                                mpfInvoice.BillingCountry = personpaymentrelatedaddress.CountryName ?? "";
                                                mpfInvoice.BillingPostalCode = personpaymentrelatedaddress.PostalCode;
                                            }
                                        }


                                        //add the line items here
                                        r += Invoice.App.Update(mpfInvoice, listInvoiceLineItems);

                                        //create the default payment schedule (but only if it doesn't exist)
                                        if (r.WasSuccessful)
                                            r += PaymentSchedule.App.AddPaymentScheduleToInvoice(mpfInvoice);

                                        //the MPF invoice should always be in the payment stack
                                        if (r.WasSuccessful) {
                                            // The MPF fee is always both charged and counted
                                            // toward the processing fee base.
                                            dictInvoicesActivePaymentPlanOnly.Add(mpfInvoice.InvoiceID, mpfInvoice.Amount);
                                            dictInvoicesSubmittedToPay.Add(mpfInvoice.InvoiceNumber, mpfInvoice.Amount);
                                        }




                                        //create an informational join that joins the personID to this invoice
                                        if (r.WasSuccessful && lp != null) {
                                            string text = "";
                                            var mpf = mpffs.MPFDetails.FirstOrDefault();
                                            if (mpf != null)
                                                text = mpf.Text;
                                            else if (leadApplicationFull != null)
                                                text = $"Application fee for {leadApplicationFull.LeadFirstname} {leadApplicationFull.LeadLastname} ({leadApplicationFull.ProgramTitle} for {leadApplicationFull.SuperTermTitle})";
                                            else
                                                text = $"MPF Fee: {mpffs.GrandTotalAmountDisplay}";

                                            r += InformationalJoin.App.NewInformationalJoin("Invoice For", lp.PersonID, lp.GetSystemClassId(), mpfInvoice.InvoiceID, mpfInvoice.GetSystemClassId(),
                                               $"{text} invoice => {lp.Firstname} {lp.Lastname}");
                                        }


                                        invoicenumbers += $", {mpfInvoice.InvoiceNumber}";

                                    }

                                    //keep in mind, if this is a contract and the leadContractFull is not null, a separate invoice has been generated for that "form purchase"
                                    if (mpffs.ContractAmount > 0) {
                                        // The contract deposit is charged against the tuition
                                        // invoice. This needs the contract path to have produced
                                        // that invoice.
                                        dictInvoicesActivePaymentPlanOnly.Add(invoice.InvoiceID, mpffs.ContractAmount);
                                        dictInvoicesSubmittedToPay.Add(invoice.InvoiceNumber, mpffs.ContractAmount);

                                        durableDisplayMessageToReturnToAPIs += $" Contract Deposit: {mpffs.ContractAmount:C2}.";

                                        //adjust the invoice "comments for display" on the invoice for the contract (NOT on the mpf invoice itself)
                                        //that way, it will show up in the payment stack processing fee display!
                                        if (string.IsNullOrEmpty(invoice.DisplayNote))
                                            invoice.DisplayNote = $"Contract Deposit {mpffs.ContractAmount:C2}";
                                        else invoice.DisplayNote = $"{invoice.DisplayNote}\r\nContract Deposit {mpffs.ContractAmount:C2}";
                                    }

                                    //do the donation stuff
                                    if (HelpCoverCosts && AmountToDonate.HasValue && DonorProfileID.HasValue && AmountToDonate.Value > 0) {
                                        //sum the amount -> don't need to worry about our limitation on giving the full system amount as this is a donation to the school
                                        var fullamounttopay = mpffs.MPFAmount + AmountToDonate.Value;

                                        //create the donation model and parameters sets
                                        var adminDonationShape = Donation.App.GetNewAdminDonationShape(PersonIDForDonationParentID, new Person().GetSystemClassId(), DonorProfileID);
                                        // PaymentMode "None" creates the donation and its invoice
                                        // without charging anything. The money is collected in the
                                        // combined payment below.
                                        adminDonationShape.GiveOption = "Once";
                                        adminDonationShape.OneTimeAmount = AmountToDonate.Value;
                                        adminDonationShape.GivingName = GivingName;
                                        adminDonationShape.PaymentOptions = new PaymentOptionsShape { PaymentMode = "None" };

                                        //create the donation and the invoice
                                        var res = Galsanex.Platform.Application.Donation.App.SaveNewDonationFromShape(adminDonationShape);
                                        if (res.WasSuccessful) {
                                            // The donation ID is expected in a ParameterDictionary
                                            // under "DonationID". Without it, the donation is
                                            // neither re-parented nor charged here.
                                            var data = res.Data as ParameterDictionary;
                                            if (data != null && data.Count > 0 && data.ContainsKey("DonationID")) {
                                                Guid? donationID = (Guid?)data["DonationID"];
                                                var donation = Donation.App.Get(donationID.Value);
                                                if (donation.InvoiceID.HasValue) {
                                                    var donationinvoice = Invoice.App.Get(donation.InvoiceID.Value);
                                                    donationinvoice.FamilyID = family.FamilyID;
                                                    r += Invoice.App.Update(donationinvoice);
                                                    if (r.WasSuccessful) {
                                                        // Any payments already on the donation invoice are
                                                        // moved under the family so they match the other
                                                        // payments in this submission.
                                                        var bigsispayments = Payment.App.GetByInvoiceID(donationinvoice.InvoiceID) ?? new List<Payment>();
                                                        foreach (var payment in bigsispayments) {
                                                            if (r.WasSuccessful) {
                                                                payment.ParentID = family.FamilyID;
                                                                payment.ParentSystemClassID = new Family().GetSystemClassId();
                                                                r += Payment.App.Update(payment);
                                                            }
                                                        }
                                                    }
                                                }
                                                // This needs the donation to have an invoice; a null
                                                // InvoiceID throws here. The donation goes only into
                                                // the charge list, so it never raises the processing
                                                // fee.
                                                dictInvoicesActivePaymentPlanOnly.Add(donation.InvoiceID.Value, AmountToDonate.Value);
                                                durableDisplayMessageToReturnToAPIs += $" Help us Cover Cost Amount: {AmountToDonate:C2}.";
                                            }
                                        }
                                        // Failures from saving the donation are added to r even
                                        // when no donation ID came back.
                                        r += res;
                                    }



                                    //create a processing fee invoice on it's own
                                    //rules exist that if MPF fees exist, this thing gets a fee.  If MPF fee does not exist, but there IS a tuition contract, the it also gets a fee (processing fee accounting))
                                    #region processing fee invoice computation section
                                    Invoice processingFeeInvoice = null;
                                    //when completing an mpf, if the payment plan policy has been set and there is a PP fee policy, we need to create a processing fee invoice on a separate invoice.
                                    if (PaymentOptions.PaymentPlanPolicyID.HasValue) {

                                        //get the total amount we are about to pay
                                        var totalthissubmissionisgoingtocharge = (dictInvoicesSubmittedToPay.Sum(x => x.Value)).RoundForMoney() -
                                            (PaymentOptions.UseAccountCredit ? PaymentOptions.UnappliedAccountCredit : 0M);

                                        //now priceout a fee on the invoice and populate line items
                                        //if there is an amount that needs to be processed still and the policy says we need to strike a new payment invoice for the fees, let's go
                                        ppp = PaymentPlanPolicy.App.Get(PaymentOptions.PaymentPlanPolicyID.Value);
                                        // The fee base is the rounded sum of
                                        // dictInvoicesSubmittedToPay, less any account credit. For
                                        // example, an MPF fee of 50, a contract deposit of 200 and
                                        // due insurance of 30 make 280; with 100 of credit the
                                        // base is 180. The donation and this fee invoice go only
                                        // into dictInvoicesActivePaymentPlanOnly, so they never
                                        // count toward the base. If the credit is equal to or more
                                        // than the total, the base is zero or less and no fee
                                        // invoice is made.
                                        if (ppp.AddsProcessingCharge && dictInvoicesSubmittedToPay.Count > 0 && totalthissubmissionisgoingtocharge > 0) {
                                            // The new invoice is created first because
                                            // GetProcessingFees needs its ID for the line items.
                                            processingFeeInvoice = Invoice.App.New();
                                            processingFeeInvoice = Invoice.App.ApplyAPEInformationToInvoice(lp.PersonID, processingFeeInvoice);

                                            //we can't go by PaymentMode here anymore, so we have to look up the ExternalPaymentProfileID to get the "TypeOfPayment"
                                            var typeofpayment = PaymentOptions.OnlinePaymentType;
                                            // A saved profile hides the real method, so its stored
                                            // TypeOfPayment decides which fee applies. A missing
                                            // profile ID throws.
                                            if (PaymentOptions.OnlinePaymentType == "Saved Payment Method") {
                                                //the external payment profile should only be related to the "OneTime" profile or "Magic" profile of an ExternalCustomerProfile
                                                if (!PaymentOptions.ExternalPaymentProfileID.HasValue) throw new Exception("Did not provide a valid saved payment method");
                                                var externalPaymentProfile = ExternalPaymentProfile.App.Get((Guid)PaymentOptions.ExternalPaymentProfileID);
                                                typeofpayment = externalPaymentProfile.TypeOfPayment;
                                            }

                                            //this might shake out with several line items or now line items
                                            var lineitemstoaddtoinvoice = Galsanex.Platform.Application.PaymentPlan.App.GetProcessingFees(ppp, processingFeeInvoice.InvoiceID, totalthissubmissionisgoingtocharge, typeofpayment, dictInvoicesSubmittedToPay.Select(x => x.Key).FirstOrDefault());
                                            if (lineitemstoaddtoinvoice != null && lineitemstoaddtoinvoice.Count > 0) {
                                                // A fee that prices out at zero creates no invoice
                                                // at all.
                                                processingFeeInvoice.Amount = lineitemstoaddtoinvoice.Sum(x => x.TotalAmount).RoundForMoney();

                                                //don't even create this fee if there is no charge
                                                if (processingFeeInvoice.Amount > 0) {
                                                    // The fee invoice joins the family's plan for the
                                                    // same policy when there is one.
                                                    var processingFeeForInvoice = PaymentPlan.App.GetByFamilyID(family.FamilyID).Where(x => x.PaymentPlanPolicyID == ppp.PaymentPlanPolicyID).FirstOrDefault();
                                                    if (processingFeeForInvoice != null)
                                                        processingFeeInvoice.PaymentPlanID = processingFeeForInvoice.PaymentPlanID;

                                                    // Amount and SubTotal are rounded sums of the fee
                                                    // lines, but the proof check below compares against
                                                    // the unrounded sum. A fee line with more than two
                                                    // decimals (for example 1.005) therefore makes it
                                                    // throw, and the whole completion rolls back.
                                                    processingFeeInvoice.SubTotal = lineitemstoaddtoinvoice.Sum(x => x.TotalAmount).RoundForMoney();
                                                    processingFeeInvoice.InvoiceNumber = Invoice.App.GenerateInvoiceNumber();
                                                    processingFeeInvoice.OwnerID = lp.PersonID;
                                                    processingFeeInvoice.OwnerSystemClassID = lp.GetSystemClassId();
                                                    processingFeeInvoice.OwnerDescription = lp.Firstname + " " + lp.Lastname;
                                                    // These dates use server local time, not ClientNow
                                                    // as the completion does.
                                                    processingFeeInvoice.InvoiceDate = DateTime.Now.ToProperString();
                                                    processingFeeInvoice.DueDate = DateTime.Now.ToProperString();
                                                    processingFeeInvoice.FamilyID = family.FamilyID;
                                                    // "Check" is labelled as an offline fee, and every
                                                    // other type uses its own name.
                                                    processingFeeInvoice.InvoiceDescription = typeofpayment == "Check" ? "Offline Processing Fee" : typeofpayment + " Processing Fee";
                                                    processingFeeInvoice.Terms = "Due on Receipt";

                                                    //proof
                                                    if (lineitemstoaddtoinvoice.Sum(x => x.TotalAmount) != processingFeeInvoice.Amount)
                                                        throw new Exception("Invoice amount off j89pwthj89opse4tj89opse4tj8opse4t");


                                                    r += Invoice.App.Update(processingFeeInvoice, lineitemstoaddtoinvoice);
                                                    if (r.WasSuccessful) r += PaymentSchedule.App.AddPaymentScheduleToInvoice(processingFeeInvoice);

                                                    //make sure the name and number are on the message
                                                    invoicenumbers += $", {processingFeeInvoice.InvoiceNumber}";


                                                    // The fee is charged but kept out of
                                                    // dictInvoicesSubmittedToPay, so it never adds to
                                                    // its own base.
                                                    dictInvoicesActivePaymentPlanOnly.Add(processingFeeInvoice.InvoiceID, processingFeeInvoice.Amount);
                                                    durableDisplayMessageToReturnToAPIs += $" {typeofpayment} Processing Fee of {processingFeeInvoice.Amount:C2}.";

                                                    //adjust the invoice "comments for display" on the invoice for the contract (NOT on the mpf invoice itself)
                                                    //that way, it will show up in the payment stack processing fee display!
                                                    if (invoice != null) {
                                                        if (string.IsNullOrEmpty(invoice.DisplayNote))
                                                            invoice.DisplayNote = $"Processing Fee {processingFeeInvoice.Amount:C2} {processingFeeInvoice.InvoiceNumber}";
                                                        else invoice.DisplayNote = $"{invoice.DisplayNote}\r\nProcessing Fee {processingFeeInvoice.Amount:C2} {processingFeeInvoice.InvoiceNumber}";
                                                    }



                                                    //create an informational join that joins the tuition invoice to the fee invoice
                                                    if (r.WasSuccessful && invoice != null) {
                                                        r += InformationalJoin.App.NewInformationalJoin("Processing Fee For", invoice.InvoiceID, invoice.GetSystemClassId(), processingFeeInvoice.InvoiceID, processingFeeInvoice.GetSystemClassId(),
                                                            $"Processing Fee ({processingFeeInvoice.Amount}) for Tuition Invoice");
                                                    }

                                                    //create an informational join that joins the prior mpf invoice to the fee invoice
                                                    if (r.WasSuccessful && mpfInvoice != null) {
                                                        r += InformationalJoin.App.NewInformationalJoin("Processing Fee For", mpfInvoice.InvoiceID, mpfInvoice.GetSystemClassId(), processingFeeInvoice.InvoiceID, processingFeeInvoice.GetSystemClassId(),
                                                            $"Processing Fee ({processingFeeInvoice.Amount}) for MPF Fee");
                                                    }
                                                }

                                            }
                                        }
                                    }
                                    #endregion

                                    //perform unapplied credit  by family
                                    if (PaymentOptions.UseAccountCredit && PaymentOptions.UnappliedAccountCredit > decimal.Zero && dictInvoicesActivePaymentPlanOnly.Sum(x => x.Value) > 0) {
                                        // The credit service reports how much it put on each
                                        // invoice, and that amount is subtracted from the amount
                                        // left to charge. For example, MPF 50 with 30 of credit
                                        // leaves 20. Every key it returns must already be in
                                        // dictInvoicesActivePaymentPlanOnly, or the indexer
                                        // throws. Invoices reduced to zero stay in the dictionary.
                                        var dicWeAppliedCreditTo = new Dictionary<Guid, decimal>();
                                        r += Payment.App.ApplyUnappliedCreditsAcrossMultiple(family.FamilyID, dictInvoicesActivePaymentPlanOnly, out dicWeAppliedCreditTo);
                                        if (r.WasSuccessful) {
                                            foreach (var x in dicWeAppliedCreditTo) {
                                                dictInvoicesActivePaymentPlanOnly[x.Key] = dictInvoicesActivePaymentPlanOnly[x.Key] - x.Value;
                                            }
                                        }
                                    }


                                    //create and apply the new payment if we have any amount to pay and a payment option has been submitted
                                    if (r.WasSuccessful && PaymentOptions.PaymentMode == "AuthorizeNet" && dictInvoicesActivePaymentPlanOnly.Sum(x => x.Value) > 0) {
                                        // Only AuthorizeNet mode charges here, and only when
                                        // something is still owed after credit. Other modes leave
                                        // the invoices open.
                                        MPFHelper.PutProgress(4);
                                        var ptccfull = PaymentOptions.AsPaymentTypeCreditCardFull;
                                        var paymentTypeAchFull = PaymentOptions.AsOnlineECheck;
                                        var paymentTypeExternalFull = PaymentOptions.AsPaymentTypeExternalFull;

                                        //in order to ensure no failure later on, we pretty much need to payment thing inside this transaction and rollback on failure!

                                        if (dictInvoicesActivePaymentPlanOnly.Count > 1) {
                                            //we need to create the joined payments to join to each invoice
                                            var prictopayon = default(Guid?);
                                            // With several invoices, one payment is split across
                                            // all of them by dictInvoicesActivePaymentPlanOnly.
                                            // The invoice it is recorded against is chosen in this
                                            // order: the MPF invoice, then a tuition invoice with
                                            // an amount above zero, then the first key.
                                            if (mpfInvoice != null)
                                                prictopayon = mpfInvoice.InvoiceID;
                                            else if (invoice != null && invoice.Amount > 0)
                                                prictopayon = invoice.InvoiceID;
                                            else
                                                prictopayon = dictInvoicesActivePaymentPlanOnly.Select(x => x.Key).FirstOrDefault();
                                            // The amount charged is what is left after credit,
                                            // summed across every invoice in the split.
                                            r += Payment.App.ApplyNewPaymentToInvoice(out finalizepayload, dictInvoicesActivePaymentPlanOnly.Sum(x => x.Value), prictopayon.Value, family.FamilyID, new Family().GetSystemClassId(),
                                                PaymentOptions.OnlinePaymentType,
                                                null,
                                                ptccfull,
                                                null,
                                                null,
                                                null,
                                                paymentTypeAchFull,
                                                DateTime.UtcNow,
                                                null,
                                                durableDisplayMessageToReturnToAPIs,
                                                paymentTypeExternalFull,
                                                dictInvoicesActivePaymentPlanOnly,
                                                invoicenumbers);
                                        } else if (dictInvoicesActivePaymentPlanOnly.Count == 1 && mpfInvoice != null) {
                                            // With a single MPF invoice, the payment goes to it
                                            // directly with no split map.
                                            r += Payment.App.ApplyNewPaymentToInvoice(out finalizepayload, dictInvoicesActivePaymentPlanOnly.Sum(x => x.Value), mpfInvoice.InvoiceID, family.FamilyID, new Family().GetSystemClassId(),
                                                PaymentOptions.OnlinePaymentType,
                                                null,
                                                ptccfull,
                                                null,
                                                null,
                                                null,
                                                paymentTypeAchFull,
                                                DateTime.UtcNow,
                                                null,
                                                durableDisplayMessageToReturnToAPIs,
                                                paymentTypeExternalFull,
                                                null,
                                                invoicenumbers);
                                        } else if (dictInvoicesActivePaymentPlanOnly.Count == 1 && invoice != null && mpffs.ContractAmount > 0) {
                                            // With a single contract deposit, the payment goes to
                                            // the tuition invoice.
                                            r += Payment.App.ApplyNewPaymentToInvoice(out finalizepayload, dictInvoicesActivePaymentPlanOnly.Sum(x => x.Value), invoice.InvoiceID, family.FamilyID, new Family().GetSystemClassId(),
                                                PaymentOptions.OnlinePaymentType,
                                                null,
                                                ptccfull,
                                                null,
                                                null,
                                                null,
                                                paymentTypeAchFull,
                                                DateTime.UtcNow,
                                                null,
                                                durableDisplayMessageToReturnToAPIs,
                                                paymentTypeExternalFull,
                                                null,
                                                invoicenumbers);
                                        } else if (dictInvoicesActivePaymentPlanOnly.Count > 0 && HelpCoverCosts) {//if there's 1 or more invoices AND donations is checked, the money just follows the first invoice.
                                            // This branch is reached when there is still exactly
                                            // one invoice, or none of the earlier branches
                                            // matched, and a donation was requested. If no branch
                                            // matches at all, no charge is made and
                                            // finalizepayload stays null.
                                            r += Payment.App.ApplyNewPaymentToInvoice(out finalizepayload, dictInvoicesActivePaymentPlanOnly.Sum(x => x.Value), dictInvoicesActivePaymentPlanOnly.Select(x => x.Key).FirstOrDefault(), family.FamilyID, new Family().GetSystemClassId(),
                                                PaymentOptions.OnlinePaymentType,
                                                null,
                                                ptccfull,
                                                null,
                                                null,
                                                null,
                                                paymentTypeAchFull,
                                                DateTime.UtcNow,
                                                null,
                                                durableDisplayMessageToReturnToAPIs,
                                                paymentTypeExternalFull,
                                                dictInvoicesActivePaymentPlanOnly,
                                                invoicenumbers);
                                        }

                                    }
                                }

                                //update and submit all of our invoices (if not done in payment already)
                                if (r.WasSuccessful && invoice != null) {
                                    // This persists the tuition invoice's PaymentPlanID and any
                                    // contract deposit or processing fee notes added above.
                                    r += Invoice.App.Update(invoice);
                                }

                                // Stays empty unless the main payload is finalized. It is returned
                                // in r.Data as "AuthorizationCodes".
                                var authnetcodeforemail = "";
                                //finalize and store local payment transaction (need to do the payment after everything completes sucessful...if so, then finalize the payment transaction and create the payment
                                if (finalizepayload != null) {
                                    if (r.WasSuccessful) {
                                        // The card charge is finalized only after all database
                                        // work has succeeded. On failure it is voided instead, so
                                        // no charge stands without its invoices and payments.
                                        r += Payment.App.FinalizeAuthnetTransaction(finalizepayload);
                                        authnetcodeforemail += finalizepayload.AuthorizationCode;
                                    } else {
                                        // The results are copied onto the profile transaction
                                        // because the hold is cancelled after the scope closes,
                                        // and that cancellation reads them from there.
                                        Payment.App.VoidAuthnetTransaction(finalizepayload);

                                        //required because there is no more Process in the schedule methods that would normally annotate r before throwing this up the call stack
                                        if (customerProfileTransaction != null && customerProfileTransaction.Transaction != null) {
                                            customerProfileTransaction.Transaction.Result = customerProfileTransaction.Transaction.Result ?? new ValidationResultCollection();
                                            customerProfileTransaction.Transaction.Result += r;
                                        }
                                    }
                                }
                                //finalize and store local payment transaction (need to do the payment after everything completes sucessful...if so, then finalize the payment transaction and create the payment
                                if (finalizeannualpaymentplanpayload != null) {
                                    // The annual plan charge follows the same rule: finalized when
                                    // everything succeeded, otherwise voided and its result
                                    // recorded.
                                    if (r.WasSuccessful) {
                                        r += Payment.App.FinalizeAuthnetTransaction(finalizeannualpaymentplanpayload);
                                    } else {
                                        Payment.App.VoidAuthnetTransaction(finalizeannualpaymentplanpayload);

                                        //required because there is no more Process in the schedule methods that would normally annotate r before throwing this up the call stack
                                        if (customerProfileTransaction != null && customerProfileTransaction.Transaction != null) {
                                            customerProfileTransaction.Transaction.Result = customerProfileTransaction.Transaction.Result ?? new ValidationResultCollection();
                                            customerProfileTransaction.Transaction.Result += r;
                                        }
                                    }
                                }


                                MPFHelper.PutProgress(5);
                                //inject the auth code in as a print friendly message
                                r.Data = new ParameterDictionary { { "AuthorizationCodes", authnetcodeforemail } };

                            }
                        }
                    }



                    //flush stuff
                    if (r.WasSuccessful) ts.Complete();

                }

                //void the hold
                if (!r.WasSuccessful) {
                    // This runs after the scope is disposed, so on failure the database work is
                    // already rolled back and only the external profile hold is left to cancel.
                    customerProfileTransaction.CancelTransaction();//no need to invalidate if we don't have proof that we used it
                }
                else if (customerProfileTransaction.Transaction?.Result != null && !customerProfileTransaction.Transaction.Result.WasSuccessful) {
                    // Here the database commit succeeded but the payment gateway reported a
                    // problem. That is only logged and does not change r.
                    SystemLog.App.LogResults("WARNING Authnet Transaction Issue", customerProfileTransaction.Transaction.Result);
                }


                //do our reporting IF LEAD APPLICATION OR CONTRACT
                if (r.WasSuccessful) {
                    // The scope has already committed by this point. A report failure is added to
                    // r and returned, but it does not undo the completion, the invoices or the
                    // payment.
                    if (leadContractFull != null || leadApplicationFull != null) {

                        var lfull = new Lead.Full();
                        var paramsforreport = new Dictionary<string, string>();
                        var pdforreport = new ParameterDictionary();
                        var mpfsReportType = typeof(MultiPartFormsReport).GetFullName();
                        // The report is chosen by ReportType, and MultiPartFormInstanceID tells it
                        // which instance to print.
                        pdforreport["ReportType"] = mpfsReportType;//this is the only important one for the report to work correctly
                        if (leadContractFull != null) {
                            lfull = Lead.App.GetFull(leadContractFull.LeadID);
                            paramsforreport["LeadID"] = leadContractFull.LeadID.ToString();
                            paramsforreport["LeadContractID"] = leadContractFull.LeadContractID.ToString();
                            paramsforreport["MultiPartFormID"] = leadContractFull.MultiPartFormID.ToString();
                            paramsforreport["MultiPartFormInstanceID"] = leadContractFull.MultiPartFormInstanceID.ToString();
                            pdforreport["MultiPartFormInstanceID"] = leadContractFull.MultiPartFormInstanceID;
                        } else {
                            lfull = Lead.App.GetFull(leadApplicationFull.LeadID);
                            paramsforreport["LeadID"] = leadApplicationFull.LeadID.ToString();
                            paramsforreport["LeadApplicationID"] = leadApplicationFull.LeadApplicationID.ToString();
                            paramsforreport["MultiPartFormID"] = leadApplicationFull.MultiPartFormID.ToString();
                            paramsforreport["MultiPartFormInstanceID"] = leadApplicationFull.MultiPartFormInstanceID.ToString();
                            pdforreport["MultiPartFormInstanceID"] = leadApplicationFull.MultiPartFormInstanceID;
                        }

                        //generate report and save to instance
                        var dataassociationdisplaytext = $"{lfull.Firstname} {lfull.Lastname} {lfull.SuperTermTitle} {(leadContractFull != null ? "Enrollment Contract" : "Application")} - {DateTime.Now.ToShortDateString()} {DateTime.Now.ToShortTimeString()}";
                        // Spaces are removed and MakeValidFileName handles characters such as "/"
                        // and ":" that ToShortDateString and ToShortTimeString can produce.
                        var rpnn = $"{lfull.Firstname}{lfull.Lastname}{lfull.SuperTermTitle}{(leadContractFull != null ? "EnrollmentContract" : "Application")}-{DateTime.Now.ToShortDateString()}_{DateTime.Now.ToShortTimeString()}";
                        rpnn = FileHelper.MakeValidFileName(rpnn.Replace(" ", string.Empty));
                        // If the report cannot be prepared, nothing is stored and no error is
                        // added.
                        var reportwrapper = DevExpressReportHelper.SetupAndPrepareReportForRun(mpfsReportType, pdforreport);
                        if (reportwrapper != null) {
                            reportwrapper.DocumentMetaDataReportType = leadContractFull != null ? "LEADCONTRACTREPORT" : "LEADAPPLICATIONREPORT";
                            reportwrapper.CreateDocument();
                            r += DevExpressReportHelper.WriteReportToDocuments(reportwrapper, "LEADREPORT", dataassociationdisplaytext, rpnn, paramsforreport);
                        }




                    } else {
                        // This handles forms that are neither a contract nor an application. The
                        // report is keyed by the form and the instance alone.
                        var mpf = MultiPartForm.App.GetFull(MultiPartFormInstance.MultiPartFormID);
                        var paramsforreport = new Dictionary<string, string>();
                        var pdforreport = new ParameterDictionary();
                        var mpfsReportType = typeof(MultiPartFormsReport).GetFullName();
                        pdforreport["ReportType"] = mpfsReportType;//this is the only important one for the report to work correctly
                        paramsforreport["MultiPartFormID"] = MultiPartFormInstance.MultiPartFormID.ToString();
                        paramsforreport["MultiPartFormInstanceID"] = MultiPartFormInstance.MultiPartFormInstanceID.ToString();
                        if (mpf != null) {
                            paramsforreport["MultiPartFormTitle"] = mpf.Title;
                            paramsforreport["SystemClassID"] = mpf.SystemClassID.ToString();
                        }
                        pdforreport["MultiPartFormInstanceID"] = MultiPartFormInstance.MultiPartFormInstanceID;

                        //generate report and save to instance
                        var dataassociationdisplaytext = $"{MultiPartFormInstance.MultiPartFormInstanceID} - {(mpf != null ? mpf.Title : "MultiPageFormInstance")}{(mpf != null ? " for " + mpf.SystemClassTitle : "")} - {DateTime.Now.ToShortDateString()} {DateTime.Now.ToShortTimeString()}";
                        var rpnn = $"{MultiPartFormInstance.MultiPartFormInstanceID}{(mpf != null ? mpf.Title : "MultiPageFormInstance")}{(mpf != null ? "For" + mpf.SystemClassTitle : "")}-{DateTime.Now.ToShortDateString()}_{DateTime.Now.ToShortTimeString()}";
                        rpnn = FileHelper.MakeValidFileName(rpnn.Replace(" ", string.Empty));
                        var reportwrapper = DevExpressReportHelper.SetupAndPrepareReportForRun(mpfsReportType, pdforreport);
                        if (reportwrapper != null) {
                            // The metadata type is built from the form's class title with spaces
                            // removed and in upper case. For example, "Field Trip" gives
                            // "FIELDTRIPMPFREPORT". With no form or no title it is
                            // "MPFINSTANCEREPORT".
                            reportwrapper.DocumentMetaDataReportType = mpf != null ? string.IsNullOrEmpty(mpf.SystemClassTitle) ? "MPFINSTANCEREPORT" : mpf.SystemClassTitle.Replace(" ", string.Empty).ToUpper() + "MPFREPORT" : "MPFINSTANCEREPORT";
                            reportwrapper.CreateDocument();
                            r += DevExpressReportHelper.WriteReportToDocuments(reportwrapper, "MULTIPAGEFORMREPORT", dataassociationdisplaytext, rpnn, paramsforreport);
                        }
                    }
                    // Progress runs from 2 to 6 and reaches 6 only after a successful completion
                    // and report.
                    MPFHelper.PutProgress(6);
                }




                return r;

            }
        }

    }
}
