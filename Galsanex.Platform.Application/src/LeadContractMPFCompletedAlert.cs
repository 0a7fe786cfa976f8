/*
 * Sends email alerts about signatures on a lead contract's multi-part form. SendAlerts loads the
 * contract, its lead and the lead's default due dates, and does nothing more unless the contract
 * has a form instance. With one, it finds an invoice, works out a payment method label, finds the
 * responsible person among the lead's related people, and loads the alerts whose parent is the
 * form. A client setting then decides, from whether every required signature is done, if any email
 * goes out at all. Each alert's ComparisonData supplies the sending account and whether to append
 * a detail block, and each send result is added into one ValidationResultCollection.
 */
using System;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;
using JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Application;
using System.Linq;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Alert definition whose instances hang off a multi-part form as their parent, not a general
    /// alert found by type.
    /// </summary>
    public class LeadContractMPFCompletedAlert : SystemAlertBase
    {
        /// <summary>
        /// Throws when the contract does not exist; returns Success untouched when the contract has
        /// no form instance or no alert qualifies. PaymentChoiceFromForm is only the starting
        /// payment label, which invoice data can replace.
        /// </summary>
        public static ValidationResultCollection SendAlerts(Guid LeadContractID, string PaymentChoiceFromForm)
        {
            // validation array to return
            ValidationResultCollection result = ValidationResultCollection.Success;
            // get the contract
            LeadContract.Full contract = LeadContract.App.GetFull(LeadContractID);
            // make sure we dont have a problem
            if (contract == null) throw new Exception("The contract indicated does not exist!  " + LeadContractID.ToString());
            // Load the lead joined to the contract
            Lead.Full lead = Lead.App.GetFull(contract.LeadID);
            // Get some dates on our lead
            string start = DateTime.Now.ToProperString();
            // Both values are out arguments below, so whatever GetDefaultContractDueDatesFor
            // assigns replaces these initial timestamps.
            string end = DateTime.Now.ToProperString();
            LeadContract.App.GetDefaultContractDueDatesFor(lead.LeadID, out start, out end);

            // Get the multi-part form for use in the template instead of using the current data in the form.  This is because of the automation after the form is submitted.
            // This only applied to LeadContract alerts for this reason.
            if (contract.MultiPartFormInstanceID != null)
            {
                // The stored form instance is used rather than live form data, so the email
                // reflects what was submitted.
                var multiPartForm = MultiPartFormInstance.App.GetFull(contract.MultiPartFormInstanceID.Value);
                Invoice.Full invoiceForMpf = null;
                // The invoice linked on the contract wins; otherwise the first invoice owned by
                // the form instance is taken, and the result may still be null.
                if (contract.InvoiceID != null)
                {
                    invoiceForMpf = Invoice.App.GetFull(contract.InvoiceID.Value);
                }
                else
                {
                    invoiceForMpf = Invoice.App.SearchWithOwner(contract.MultiPartFormInstanceID.Value, null, null).PagedData.FirstOrDefault();
                }

                bool hasInvoice = invoiceForMpf != null;

                // Payment label precedence: the form's choice, then the latest payment applied to
                // the invoice, then the payment plan's type. Example: "Check" from the form, a
                // card payment on the invoice and a plan typed "Monthly" gives "Monthly".
                string paymentType = PaymentChoiceFromForm;
                PaymentPlan.Full paymentPlanForMpf = null;

                // Determine if there is an invoice and use its value if there is.
                if (hasInvoice)
                {
                    // For instant-pays, there should be a Payment tied to the contract since it was automatically generated into a single full payment.
                    var paymentForInvoice = Payment.App.GetLatestAppliedToInvoice(invoiceForMpf.InvoiceID);
                    if (paymentForInvoice != null)
                    {
                        paymentType = paymentForInvoice.PaymentType;
                    }

                    // A plan on the invoice is checked after the payment, so its TypeOfPayment
                    // overrides the payment's type.
                    if (invoiceForMpf.PaymentPlanID != null)
                    {
                        paymentPlanForMpf = PaymentPlan.App.GetFull(invoiceForMpf.PaymentPlanID.Value);
                        paymentType = paymentPlanForMpf.TypeOfPayment;
                    }
                }
                else
                {
                    // With no invoice at all the form's choice is discarded.
                    paymentType = "No Invoice";
                }

                // get the related people, and let's add their title
                var relatedPeople = LeadJoinPerson.App.GetByLeadID(lead.LeadID, null).PagedData;
                // make sure we have the right data
                if (relatedPeople == null || relatedPeople.Count == 0) throw new Exception("This lead has no related people, therefore I cannot send an alert!  This condition should never occur.");

                // get the specific related person
                LeadJoinPerson.Full relatedPerson = relatedPeople.Where(x => x.PersonID == contract.ResponsiblePersonID.Value).FirstOrDefault();
                // get the person being signed for reference.....possibly responsible person.
                Person signingPerson = Person.App.Get(relatedPerson.PersonID);
                // The relative type is combined with the signer's gender below to describe how the
                // submitter relates to the lead.
                RelativeType relative = RelativeType.App.Get(relatedPerson.RelativeTypeID);

                // get the alerts for this form
                var alerts = Alert.App.GetByParentID(multiPartForm.MultiPartFormID, null);

                // toggle value
                bool sendAlerts = MultiPartFormInstance.App.CheckIfHasRequiredSignaturesAndAllCompleted(contract.MultiPartFormInstanceID.Value);
                // Compared against exact literal strings below; any other value means no email in
                // either state.
                string clientSetting = ClientSettingBase<string, ClientSettings.LeadContractEmailAlertFrequency>.GetValue();

                // Sends only when the form has alerts and the frequency setting matches the
                // signature state. Still pending: "After Each Signature" or "Both". All complete:
                // "After All Signatures Completed" or "Both". Example: setting "After All
                // Signatures Completed" with 2 of 3 signed sends nothing.
                if ((alerts != null && alerts.PagedData.Count > 0) && ((!sendAlerts && (clientSetting == "After Each Signature" || clientSetting == "Both (Each Signature and All Signatures Completed)")) || (sendAlerts && (clientSetting == "After All Signatures Completed" || clientSetting == "Both (Each Signature and All Signatures Completed)"))))
                {
                    // Supplies the money figures and the schedule title used in the detail block.
                    var contractSummary = LeadContract.App.GetLeadContractSummary(LeadContractID);
                    // Build the email content
                    string subject = String.IsNullOrEmpty(contract.CompletedOn) ? (lead.IsReenrollment ? "Reenrollment Contract Signature for " : "Enrollment Contract Signature for ") + lead.Firstname + " " + lead.Lastname + " has been subnmitted" : (lead.IsReenrollment ? "Reenrollment Contract for " : "Enrollment Contract for ") + lead.Firstname + " " + lead.Lastname + " has been completed";
                    // Parses each alert's ComparisonData JSON into a ParameterDictionary.
                    FrameworkJavascriptSerializer serializer = new FrameworkJavascriptSerializer();

                    // loop through alerts
                    foreach (var alert in alerts)
                    {
                        // An empty CompletedOn means this is a signature submission; a value means
                        // the whole contract is complete.
                        string body = String.IsNullOrEmpty(contract.CompletedOn) ? string.Format("A signature has been submitted for a Lead Contract.") : string.Format("A Lead Contract has been completed in the Portal.");
                        // Signers are listed most recently signed first, then by name, and the
                        // list is rebuilt for every alert.
                        var signatures = contract.MultiPartFormInstanceID == null ? null : MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceID(contract.MultiPartFormInstanceID.Value, null).OrderByDescending(x => x.SignatureDate).ThenBy(x => x.SearchName);
                        // Counts signers with a non-empty Signature. Example: three signers, two
                        // of whom signed, gives "2 out of 3 required signatures completed."
                        string signaturesAsString = string.Format("{0} out of {1} required signatures completed.<br />", signatures?.Where(x => x.Signature != null && x.Signature != "").Count() ?? 0, signatures?.Count() ?? 0);
                        foreach (var sig in signatures)
                        {
                            // Names and signatures are HTML-encoded because they go into an HTML
                            // body.
                            if (!String.IsNullOrEmpty(sig.Signature))
                            {
                                signaturesAsString += string.Format("{0} signed as {1} on {2}<br />", System.Net.WebUtility.HtmlEncode(Convert.ToString(sig.SearchName)), System.Net.WebUtility.HtmlEncode(Convert.ToString(sig.Signature)), sig.SignatureDate.ToDateTime().ToLongDateString());
                            }
                            else
                            {
                                signaturesAsString += string.Format("{0} has not signed yet<br />", System.Net.WebUtility.HtmlEncode(Convert.ToString(sig.SearchName)));
                            }
                        }

                        // see if we need to perform the call to build the message body
                        bool sendData = false;
                        // Each alert must name its own sending account.
                        Guid? fromEmailSendingAccountID = null;
                        // now check that we have the comparison data to use
                        if (!String.IsNullOrEmpty(alert.ComparisonData))
                        {
                            // SendData defaults to false and EmailAccountID to null when a key is
                            // absent.
                            ParameterDictionary dictionary = (ParameterDictionary)serializer.Deserialize(alert.ComparisonData, typeof(ParameterDictionary));
                            sendData = dictionary.GetValueOr<bool>("SendData", false);
                            fromEmailSendingAccountID = dictionary.GetValueOr<Guid?>("EmailAccountID", null);
                        }
                        // check for something to use
                        if (fromEmailSendingAccountID == null) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + alert.AlertID.ToString());
                        // check to see if we should proceed
                        if (sendData)
                        {
                            // make a nice data display of the data to the alert's body
                            System.Text.StringBuilder bodyAdd = new System.Text.StringBuilder(body);
                            // Only the start date is shown; if it does not parse as a date,
                            // "unknown" appears instead.
                            string shortDueDate = "unknown";
                            // format our dates
                            if (DateTime.TryParse(start, out DateTime monthYear))
                                shortDueDate = string.Format("{0:MM/dd/yyyy}", monthYear);
                            bodyAdd.Append("<br/><br/>");
                            // The company name comes from the client settings, not from the lead.
                            bodyAdd.Append(ClientSettingBase<string, ClientSettings.CompanyName>.GetValue());
                            bodyAdd.Append("<br/><br/>");
                            bodyAdd.AppendFormat("Lead: {0} {1}<br/>", System.Net.WebUtility.HtmlEncode(Convert.ToString(lead.Firstname)), System.Net.WebUtility.HtmlEncode(Convert.ToString(lead.Lastname)));
                            bodyAdd.AppendFormat("Type: {0}<br/>", lead.IsReenrollment ? "Re-enrollment" : "New Enrollment");
                            bodyAdd.AppendFormat("Program: {0}<br/>", lead.ProgramTitle);
                            bodyAdd.AppendFormat("Academic Year: {0}<br/>", lead.SuperTermTitle);
                            bodyAdd.AppendFormat("Contract Due Date: {0}<br/>", shortDueDate);
                            // Uses the form's CompletedOn when set, otherwise the current time
                            // formatted for the client.
                            bodyAdd.AppendFormat("Submitted: {0}<br/>", string.IsNullOrEmpty(multiPartForm.CompletedOn) ? ClientSettings.ClientSettingsHelper.ClientNowLongFormatted() : multiPartForm.CompletedOn);
                            // The C2 format gives currency with two decimals in the current
                            // culture, e.g. 1500 becomes $1,500.00 under en-US.
                            bodyAdd.AppendFormat("Contract Total: {0:C2}<br/>", contractSummary.Total);
                            bodyAdd.AppendFormat("Contract Deposit: {0:C2}<br/>", contractSummary.ContractDepositTotal);
                            bodyAdd.AppendFormat("Due with Contract: {0:C2}<br/>", contractSummary.AmountDueWithContract);
                            bodyAdd.AppendFormat("Amount Due Later: {0:C2}<br/>", contractSummary.AmountDueLater);
                            // The plan title from the invoice wins; otherwise the contract
                            // summary's schedule title is shown.
                            if (paymentPlanForMpf != null)
                                bodyAdd.AppendFormat("Payment Plan: {0}<br/>", paymentPlanForMpf.Title);
                            else
                                bodyAdd.AppendFormat("Payment Plan: {0}<br/>", contractSummary.LeadContractPaymentScheduleTitle);
                            bodyAdd.AppendFormat("Payment Method: {0}<br/>", paymentType);
                            // Based on the form-level Signature, not on the individual signer
                            // rows.
                            bodyAdd.AppendFormat("<br />Signature Method: {0}<br/>", String.IsNullOrEmpty(multiPartForm.Signature) ? "Offline" : "eSignature");
                            bodyAdd.AppendFormat("Signed: {0}<br/>", signaturesAsString);
                            // Derive turns the gender and relative type into the role text shown
                            // in parentheses.
                            bodyAdd.AppendFormat("Submitted By: {0} ({1})<br/>", relatedPerson.PersonTitle, RelativeType.App.Derive(signingPerson.Gender, relative));
                            bodyAdd.AppendFormat("Contract MPF: {0}<br/>", multiPartForm.MultiPartFormTitle);
                            body = bodyAdd.ToString();
                        }

                        // send the alert
                        result += Alert.App.SendEmailAlert(subject, body, fromEmailSendingAccountID.Value, alert.DistributionListID, contract.LeadContractID, contract.GetSystemClassId());
                    }
                }
            }

            // return the value back to us
            return result;
        }

        #region Abstract Overrides to setup this system alert

        /// <summary>
        /// The getters return fixed values and the setters discard input, so these properties
        /// identify the alert type and cannot be changed.
        /// </summary>
        public override Guid SystemAlertID
        {
            get { return new Guid("9CD4D940-CFD1-42B8-85EF-1B0587135A0B"); }
            set { }
        }

        public override string Title
        {
            get { return "Lead Contract Completed"; }
            set { }
        }

        /// <summary>
        /// Alerts of this type are configured against multi-part forms.
        /// </summary>
        public override List<Type> OperatingOnTypes
        {
            get { return new List<Type> { typeof(MultiPartForm) }; }
            set { }
        }

        /// <summary>
        /// False means alerts are found by their parent ID (the form) rather than by GetGeneralFor.
        /// </summary>
        public override bool IsGeneralAlert
        {
            get { return false; }
            set { }
        }

        #endregion
    }
}
