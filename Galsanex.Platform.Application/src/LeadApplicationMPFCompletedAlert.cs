/*
 * Sends the completion notice for a lead application whose multi-part form was submitted in the
 * portal. Recipients come from alerts attached to that specific form through GetByParentID, which
 * matches IsGeneralAlert being false. The method loads the application, its lead and default due
 * date, works out a payment method from the form choice or the invoices owned by the form
 * instance, and finds the submitter among the lead's people. Each alert gets a one-sentence body
 * or, when its ComparisonData sets SendData, a detailed HTML summary, and every send is linked to
 * the application.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public class LeadApplicationMPFCompletedAlert : SystemAlertBase
    {
        public override Guid SystemAlertID { get => new Guid("95087ECF-2CBD-48BC-978B-CAA629CF3BA3"); set { } }
        public override string Title { get => "Lead Application Completed"; set { } }
        public override List<Type> OperatingOnTypes { get => new List<Type> { typeof(MultiPartForm) }; set { } }
        public override bool IsGeneralAlert { get => false; set { } }

        public static ValidationResultCollection SendAlerts(Guid LeadApplicationID, string PaymentChoiceFromForm)
        {
            ValidationResultCollection result = ValidationResultCollection.Success;
            var application = LeadApplication.App.GetFull(LeadApplicationID);
            // A missing application throws instead of returning a result, so no alerts go out.
            if (application == null) throw new Exception("The application indicated does not exist!  " + LeadApplicationID.ToString());
            var lead = Lead.App.GetFull(application.LeadID);
            var dueDate = LeadApplication.App.GetDefaultDueDate(lead.LeadID);
            // Applications without a form instance fall through and return Success without sending
            // anything.
            if (application.MultiPartFormInstanceID != null)
            {
                var mpi = MultiPartFormInstance.App.GetFull(application.MultiPartFormInstanceID.Value);
                var invoices = Invoice.App.SearchWithOwner(application.MultiPartFormInstanceID.Value, null, null).PagedData;
                bool hasInvoices = (invoices != null && invoices.Count > 0);
                string defaultPaymentType = PaymentChoiceFromForm;
                if (hasInvoices)
                {
                    // Only the first invoice returned is checked; if it has an applied payment its
                    // type replaces the form choice, otherwise the form choice stays.
                    var payment = Payment.App.GetLatestAppliedToInvoice(invoices.FirstOrDefault().InvoiceID);
                    if (payment != null) defaultPaymentType = payment.PaymentType;
                }
                else defaultPaymentType = "No Invoice";
                var leadjps = LeadJoinPerson.App.GetByLeadID(lead.LeadID, null).PagedData;
                // This check runs before any alert is read, so a lead with no linked people throws
                // even when the form has no alerts.
                if (leadjps == null || leadjps.Count == 0) throw new Exception("This lead has no related people, therefore I cannot send an alert!  This condition should never occur.");
                // The submitter is the lead's person whose id matches ResponsiblePersonID; person
                // and relative type stay null when no match is found.
                var submittedBy = leadjps.Where(x => x.PersonID == application.ResponsiblePersonID).FirstOrDefault();
                var person = submittedBy == null ? null : Person.App.Get(submittedBy.PersonID);
                var relativeType = person == null ? null : RelativeType.App.Get(submittedBy.RelativeTypeID);
                var alerts = Alert.App.GetByParentID(mpi.MultiPartFormID, null);
                if (alerts != null && alerts.PagedData.Count > 0)
                {
                    string subject = "Application for " + lead.Firstname + " " + lead.Lastname + " has been submitted";
                    var ser = new FrameworkJavascriptSerializer();
                    foreach (var a in alerts)
                    {
                        // Reset on every pass so a detailed body built for one alert does not
                        // carry into the next.
                        string body = string.Format("A Lead Application has been Completed in the Portal.");
                        bool sendData = false;
                        Guid? EmailAccountID = null;
                        if (!String.IsNullOrEmpty(a.ComparisonData))
                        {
                            ParameterDictionary tempParams = ser.Deserialize<ParameterDictionary>(a.ComparisonData);
                            // SendData defaults to false, which keeps the short body.
                            sendData = tempParams.GetValueOr<bool>("SendData", false);
                            EmailAccountID = tempParams.GetValueOr<Guid?>("EmailAccountID", null);
                        }

                        if (!EmailAccountID.HasValue) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + a.AlertID.ToString());
                        if (sendData)
                        {
                            StringBuilder body2 = new StringBuilder(body);
                            body2.Append("<br/><br/>");
                            body2.Append(CompanyName.GetValue());
                            body2.Append("<br/><br/>");
                            body2.AppendFormat("Lead: {0} {1}<br/>", WebUtility.HtmlEncode(lead.Firstname), WebUtility.HtmlEncode(lead.Lastname));
                            body2.AppendFormat("Program: {0}<br/>", WebUtility.HtmlEncode(lead.ProgramTitle));
                            body2.AppendFormat("Academic Year: {0}<br/>", WebUtility.HtmlEncode(lead.SuperTermTitle));
                            // A non-empty due date string is parsed with Convert.ToDateTime under
                            // the current culture and shown as a short date; null or empty prints
                            // "none".
                            body2.AppendFormat("Application Due Date: {0}<br/>", string.IsNullOrEmpty(dueDate) ? "none" : Convert.ToDateTime(dueDate).ToShortDateString());
                            body2.AppendFormat("Submitted: {0}<br/>", mpi.CompletedOn);
                            body2.AppendFormat("Payment Method: {0}<br/>", WebUtility.HtmlEncode(defaultPaymentType));
                            // The method reads "eSignature" whenever a signature string is
                            // present, otherwise "Offline".
                            body2.AppendFormat("Signature Method: {0}<br/>", string.IsNullOrEmpty(mpi.Signature) ? "Offline" : "eSignature");
                            body2.AppendFormat("Signed: {0}<br/>", WebUtility.HtmlEncode(mpi.Signature));
                            // Written only when both the join row and the person were found; the
                            // relationship label comes from RelativeType.App.Derive using the
                            // person's gender and relative type.
                            if (submittedBy != null && person != null) body2.AppendFormat("Submitted By: {0} ({1})<br/>", WebUtility.HtmlEncode(submittedBy.PersonTitle), RelativeType.App.Derive(person.Gender, relativeType));
                            body2.AppendFormat("Application MPF: {0}<br/>", WebUtility.HtmlEncode(mpi.MultiPartFormTitle));
                            body = body2.ToString();
                        }

                        // The email is linked to the lead application through its id and class id.
                        result += Alert.App.SendEmailAlert(subject, body, EmailAccountID.Value, a.DistributionListID, application.LeadApplicationID, application.GetSystemClassId());
                    }


                }

            }
            return result;
        }

    }
}
