/*
 * Sends email alerts when a multipart form request attached to a person is completed. SendAlerts
 * resolves the request, checks that its parent is a Person, then loads the form instance and the
 * alerts registered under its MultiPartFormID. Only when alerts exist does it load the person,
 * responsible person, dates and invoice payment. Per alert, JSON ComparisonData picks the sending
 * account and whether the detailed body goes out, and the results are merged and returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{ 
	public class RequestForInformationPersonCompleteAlert : SystemAlertBase
	{
		/// <summary>
		/// If the request's parent is not a Person, the method returns one error and sends nothing.
		/// An alert lacking EmailAccountID throws and stops the remaining sends.
		/// </summary>
		public static ValidationResultCollection SendAlerts(Guid MultiPartFormRequestID)
		{
			ValidationResultCollection errors = ValidationResultCollection.Success;
			
			MultiPartFormRequest mpfr = MultiPartFormRequest.App.Get(MultiPartFormRequestID);

			// The class-ID check confirms that mpfr.ParentID, loaded below as a Person, really is
			// a person ID.
			if (mpfr.ParentSystemClassID != new Person().GetSystemClassId())
			{
				errors.Add(new Exception("The MPF Request indicated in this alert request was not tied to a Person."));
				return errors;
			}

			//Grab the batch
			MultiPartFormRequestBatch batch = mpfr.MultiPartFormRequestBatchID == null ? null : MultiPartFormRequestBatch.App.Get(mpfr.MultiPartFormRequestBatchID ?? Guid.Empty);

			//Grab the form
			MultiPartFormInstance.Full form = MultiPartFormInstance.App.GetFull(mpfr.MultiPartFormInstanceID);

			//Collect any alerts tied to the mpf
            List<Alert.Full> alerts = Alert.App.GetByParentID(form.MultiPartFormID).PagedData;

			// With no alerts under the form, the remaining lookups are skipped and Success is
			// returned.
			if (alerts != null && alerts.Count > 0)
			{
				//Grab the person from the request
				Person person = Person.App.Get(mpfr.ParentID);

				//Grab the mpf
				MultiPartForm mpf = MultiPartForm.App.Get(form.MultiPartFormID);

				//Who was this form attached to
				Person tiedTo = mpfr.ResponsiblePersonID == null ? null : Person.App.Get(mpfr.ResponsiblePersonID ?? Guid.Empty);

				// "None" when no responsible person is set. This name fills both the Responsible
				// Person and Submitted By lines.
				string submitName = tiedTo == null ? "None" : string.Format("{0} {1}", tiedTo.Firstname, tiedTo.Lastname);
								
				// Example: a request in a batch titled "Fall Intake" gives the subject A "Fall
				// Intake" person form has been completed in the portal.
				string batchName = batch == null ? form.MultiPartFormTitle : batch.Title; //Grab the title of the batch and default to the MPF if we don't have a batch
				
				string subject = string.Format("A \"{0}\" person form has been completed in the portal", batchName);								
                
                string sub = form.CompletedOn;
				// Empty date strings become placeholder text; any other value is parsed and shown
				// as a short date.
				string submittedOn = string.IsNullOrEmpty(sub) ? "Incomplete" : sub.ToDateTime().ToShortDateString();
				string sta = form.StartedOn;
				string startedOn = string.IsNullOrEmpty(sta) ? "Not started" : sta.ToDateTime().ToShortDateString();
				string dd = form.DueDate;
				string dueDate = string.IsNullOrEmpty(dd) ? "No Due Date" : dd.ToDateTime().ToShortDateString();
				
				//Find an invoice
				List<Invoice.Full> invoices = Invoice.App.SearchWithOwner(form.MultiPartFormInstanceID).PagedData;
				// Only the first invoice owned by the form instance counts; its initial payment
				// supplies the amount and method.
				Invoice.Full formInvoice = invoices == null || invoices.Count == 0 ? null : invoices.FirstOrDefault();

				//pull initial payment info from the invoice
				Payment.Full pmtInfo = formInvoice == null ? null : Invoice.App.GetInitialPaymentInfoForOwner(formInvoice.OwnerID);
								
				//Add JSON serializer so that we can convert our alert's data to a dictionary
                FrameworkJavascriptSerializer serializer = new FrameworkJavascriptSerializer();

				foreach (Alert.Full a in alerts)
				{
					//Form our message
					string message = string.Format("Form information:");
					
					//Should we send the form data in this alert or not
					bool sendBody = false;

					//Email Account
					Guid? EmailAccountID = null;
					if (!string.IsNullOrEmpty(a.ComparisonData))
					{
						ParameterDictionary alert_data = serializer.Deserialize<ParameterDictionary>(a.ComparisonData);
						// SendData defaults to false, leaving the message as the bare "Form
						// information:" line.
						sendBody = alert_data.GetValueOr("SendData", false);
						EmailAccountID = alert_data.GetValueOr("EmailAccountID", (Guid?)null);
					}
					if (EmailAccountID == null)
						throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + a.AlertID.ToString());
					
					//Do we email the full body
					if (sendBody)
					{																								
						//Build the body 
						StringBuilder b = new StringBuilder(message);
						b.Append("<br/><br/>");

						b.AppendFormat("Name: {0} {1}<br/>", WebUtility.HtmlEncode(person.Firstname), WebUtility.HtmlEncode(person.Lastname));
                        b.AppendFormat("Responsible Person: {0}<br/>", WebUtility.HtmlEncode(submitName));
						b.AppendFormat("Batch: {0}<br/>", batch == null ? "None" : WebUtility.HtmlEncode(batch.Title));
                        b.AppendFormat("MPF: {0}<br/>", WebUtility.HtmlEncode(form.MultiPartFormTitle));
						b.AppendFormat("Submitted: {0}<br/>", submittedOn);
						b.AppendFormat("Started: {0}<br/>", startedOn);
						b.AppendFormat("Due Date: {0}<br/>", dueDate);
						b.AppendFormat("Require Signature: {0}<br/>", mpf.RequireSignature ? "Yes" : "No");
						// An empty signature is reported as offline or unsigned; any value counts
						// as signed online.
						b.AppendFormat("Signature Method: {0}<br/>", string.IsNullOrEmpty(form.Signature) ? "Offline or unsigned" : "Signed Online");
						b.AppendFormat("Signed: {0}<br/>", WebUtility.HtmlEncode(form.Signature));
						b.AppendFormat("Submitted By: {0}<br/>", WebUtility.HtmlEncode(submitName));
						b.AppendFormat("Total Payment: {0}<br/>", pmtInfo == null ? "None" : string.Format("{0:C2}", pmtInfo.Amount));
						b.AppendFormat("Payment Method: {0}<br/>", pmtInfo == null ? "None" : pmtInfo.PaymentType);

						message = b.ToString();
					}

					// The email is recorded against the form instance and its class ID.
					// EmailAccountID cannot be null here because the null case threw above.
					errors += Alert.App.SendEmailAlert(subject, message, EmailAccountID.Value, a.DistributionListID, form.MultiPartFormInstanceID, form.GetSystemClassId());
				}
			}

			return errors;
		}

		#region Overrides

		public override Guid SystemAlertID
		{
			get
			{
				return new Guid("93584703-2369-4E16-94E7-38A109214ED8");
			}
			set { } 
		}

		public override string Title
		{
			get
			{
				return "Request for Person Information Completed";
			}
			set { }
		}

		/// <summary>
		/// A new two-item list is built on each read, so caller edits to it are not kept.
		/// </summary>
		public override List<Type> OperatingOnTypes
		{
			get
			{
				List<Type> operationTypes = new List<Type>();
				operationTypes.Add(typeof(MultiPartFormRequest));
				operationTypes.Add(typeof(MultiPartFormInstance));
				return operationTypes;
			}
			set { }
		}

		/// <summary>
		/// Not general: these alerts are found by form ID, not by alert type.
		/// </summary>
		public override bool IsGeneralAlert
		{
			get
			{
				return false;
			}
			set { }
		}
		#endregion
	}
}
