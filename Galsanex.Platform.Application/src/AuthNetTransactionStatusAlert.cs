/*
 * Builds one HTML report of failed payments, unresolved transaction details and nightly batch
 * reconcile errors, then emails that same body to each general alert registered for this type.
 * Each alert's ComparisonData is deserialized to find the email account that sends its message,
 * and the per-alert send results are added into one collection for the caller. A section is
 * written only when its input has items or the batch failed, so a run with nothing to report still
 * mails an empty body to every configured alert.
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
    public class AuthNetTransactionStatusAlert : SystemAlertBase
    {
        /// <summary>
        /// The getter builds the same fixed Guid on each call and the setter discards any value, so
        /// this identity cannot be changed at runtime.
        /// </summary>
        public override Guid SystemAlertID { get => new Guid("FA06DFC8-D460-498B-B3AF-B130785D30E5"); set { } }
        public override string Title { get => "Authorize.net Transaction Status Email"; set { } }
        public override List<Type> OperatingOnTypes { get => new List<Type> { typeof(Payment), typeof(DonationRecurTemplate) }; set { } }

        public override bool IsGeneralAlert { get => true; set { } }

        public static ValidationResultCollection SendAlerts(List<Payment.Full> Payments, List<TransactionDetail.Full> Unresolveds, ValidationResultCollection BatchResult)
        {
            var result = ValidationResultCollection.Success;

            // Strips the host suffix from the client domain, so "acme.portal-host.example" gives
            // "acme"; a null domain leaves clientName null and the subject's last segment empty.
            string clientName = JalmeVoClientDomain.GetValue()?.Replace(".portal-host.example", "");
            string subject = String.Format("JalmeVo/Authorize.net Transactions Report ({0:yyyy-MM-dd}/{1})", DateTime.Now, clientName);
            var sb = new StringBuilder();
            if (Payments != null && Payments.Count > 0) sb.AppendFormat("<h3>Payments with Errors. Count: {0}</h3>", Payments.Count);
            // A null list is swapped for an empty one so the loop runs zero times.
            foreach (Payment.Full t in Payments ?? new List<Payment.Full>())
            {
                sb.AppendFormat("<p>TransactionID {0}. Current Status {1}. Error: {2}</p>", t.TransactionId, t.AuthnetCurrentStatus, WebUtility.HtmlEncode(t.TransactionErrorMessage));
            }

            if (Unresolveds != null && Unresolveds.Count > 0) sb.AppendFormat("<h3>Unresolved Transactions in JalmeVo. Count: {0}</h3>", Unresolveds.Count);
            foreach (TransactionDetail.Full t in Unresolveds ?? new List<TransactionDetail.Full>())
            {
                // Amounts use the current culture's two-decimal currency format, and the submit
                // time is shifted to the client's timezone before printing.
                sb.AppendFormat("<p>Authorize.net TransactionID: {0}. Current Status {1}. Authorized Amount {2:C2}. Settled Amount {3:C2}. Submitted Date Time {4}. Problem: {5}</p>", t.ExternalTransactionID, t.CurrentLogStatus, t.AuthorizedAmount, t.SettledAmount, t.SubmitDateTime.NormalizeToClientTimezone(), t.ResponseCode);
            }

            // BatchResult is read without a null check, so callers must always pass a collection.
            if (BatchResult.WasSuccessful == false)
            {
                sb.AppendFormat("<h3>Authorize.net Nightly Batch Reconcile</h3>");
                foreach (var issue in BatchResult.ExceptionsWarningsAndFatals)
                {
                    sb.AppendFormat("<p>Error while processing nightly Authorize.net Batches: {0}</p>", WebUtility.HtmlEncode(issue.Message));
                }
            }

            var alerts = Alert.App.GetGeneralFor(typeof(AuthNetTransactionStatusAlert)); 
            var ser = new FrameworkJavascriptSerializer();
            foreach (var a in alerts)
            {
                Guid? EmailAccountID = null;
                if (!String.IsNullOrEmpty(a.ComparisonData))
                {
                    ParameterDictionary tempParams = ser.Deserialize<ParameterDictionary>(a.ComparisonData);
                    EmailAccountID = tempParams.GetValueOr<Guid?>("EmailAccountID", null);
                }

                // Throwing here stops the loop, so alerts earlier in the list have already been
                // emailed and later ones are not.
                if (!EmailAccountID.HasValue) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + a.AlertID.ToString());

                // The related-item pair is the distribution list and its class id rather than any
                // single payment or transaction.
                result += Alert.App.SendEmailAlert(subject, sb.ToString(), EmailAccountID.Value, a.DistributionListID, a.DistributionListID, new DistributionList().GetSystemClassId());
            }
            return result;
        }
    }
}
