/*
 * Sends email alerts when a public donation or recurring gift is submitted, and registers this
 * alert type with the alert framework. The overridden properties return fixed values for the
 * alert's ID, title and watched type, and ignore any value set to them. GetNew creates an email
 * Alert for one donation, stamped with this alert's ID. SendAlerts loads the gift and finds the
 * alerts whose parent is the gift's donation template. It then sends one email per alert, reading
 * the sending account from that alert's ComparisonData and whether to include the gift details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application
{
    public class PublicDonationSubmittedAlert : SystemAlertBase
    {
        /// <summary>
        /// GetNew copies this value onto each new Alert, so changing it separates new alerts from
        /// ones that already carry the old value.
        /// </summary>
        public override Guid SystemAlertID
        {
            get
            {
                return new Guid("8D168B8D-650D-4128-BD92-3362FB1168AF");
            }
            set {}
        }

        public override string Title 
        {
            get
            {
                return "Public Donation Submitted";
            }
            set {}
        }

        public override List<Type> OperatingOnTypes
        {
            get
            {
                List<Type> o = new List<Type>();
                o.Add(typeof(Donation));

                return o;
            }
            set { }
        }

        /// <summary>
        /// The record type comes from Donation's system class ID, so the ID passed in is treated as
        /// a donation ID.
        /// </summary>
        public static Alert GetNew(Guid DonationID)
        {
            var a = Alert.App.New(DonationID, new Donation().GetSystemClassId());
            a.OutputType = _EMAIL_OUTPUT_TYPE;
            a.SystemAlertID = new PublicDonationSubmittedAlert().SystemAlertID;

            return a;
        }

        public override bool IsGeneralAlert
        {
            get
            {
                return false;
            }
            set { }
        }

        /// <summary>
        /// Returns Success without sending when the gift has no donation template or the template
        /// has no alerts. Throws when neither a donation nor a recurring gift matches CheckID, when
        /// the template is missing, or when an alert lacks an EmailAccountID.
        /// </summary>
        public static ValidationResultCollection SendAlerts(Guid CheckID)
        {
            var result = ValidationResultCollection.Success;

            var r = DonationRecurTemplate.App.Get(CheckID);
            var d = Donation.App.GetFull(CheckID);

            if (d == null && r == null)
                throw new Exception("The donation or recurring gift indicated does not exist!  " + CheckID.ToString());

            // A found donation takes precedence over a recurring template with the same ID, and
            // the IDonation view lets both share one path for the common fields.
            var info = (((IDonation)d) ?? r);
            
            Guid? donationTemplate = info.DonationTemplateID;

            if (donationTemplate != null)
            {
                // For a recurring gift (d null) there is no invoice and the type shows as
                // "Recurring Gift". The email is also linked to the DonationRecurTemplate class
                // rather than Donation.
                Guid? invoiceID = d == null ? null : d.InvoiceID;
                string donationType = d == null ? "Recurring Gift" : d.DonationType;
                int sysClassID = d == null ? new DonationRecurTemplate().GetSystemClassId() : new Donation().GetSystemClassId();
                // The time shown is the client-local time of sending, not a time read from the
                // gift.
                DateTime donatedAt = ClientSettingsHelper.ClientNow();
                // Each title stays null when its ID is unset or the record is not found, and the
                // body then prints "none".
                var campaignTitle = info.DonationCampaignID == null ? null : DonationCampaign.App.Get(info.DonationCampaignID.Value)?.Title;
                var appealTitle = info.DonationAppealID == null ? null : DonationAppeal.App.Get(info.DonationAppealID.Value)?.Title;
                var fundTitle = info.FundID == null ? null : Fund.App.Get(info.FundID.Value)?.Title;
                var template = DonationTemplate.App.Get(donationTemplate.Value);

                if (template == null)
                    throw new Exception("The donation template tied to this alert does not exist! " + donationTemplate.Value.ToString());

                // Alerts are attached to the donation template as their parent, so every alert on
                // this template fires for each gift made through it.
                var alerts = Alert.App.GetByParentID(info.DonationTemplateID.Value);
                if (alerts != null && alerts.PagedData.Count > 0)
                {
                    //we have some alerts that actually watch for us.  let's find out who to send them to.
                    //possible configed data:
                    //SendData <boolean true/false>
                    //EmailAccountID <guid of the email account that the alert should be sent from>

                    var invoice = invoiceID == null ? null : Invoice.App.Get(invoiceID.Value);
                    // Payments are looked up only for a donation with an invoice; they feed the
                    // optional Paid line.
                    var invPmts = invoiceID == null ? null : PaymentAppliedToInvoice.App.GetByInvoiceID(invoiceID.Value);

                    // The subject and serializer are shared across the loop; only the body and the
                    // settings vary per alert.
                    string subject = string.Format("Public Donation {0} Submitted @ {1:g}", donationType, donatedAt);
                    var ser = new FrameworkJavascriptSerializer();

                    foreach (var a in alerts)
                    {
                        // The body restarts from the header for every alert, so detail added for
                        // one alert with SendData never carries into the next.
                        string body_fmt = string.Format("A new public donation has been submitted for the donation template:<br/><h2>" + template.Title + "</h2>");
                        bool send_data = false;
                        Guid? acct_id = null;

                        // Without ComparisonData, SendData stays false and the account stays null,
                        // which leads to the exception below.
                        if (!string.IsNullOrEmpty(a.ComparisonData))
                        {
                            var dict = ser.Deserialize<ParameterDictionary>(a.ComparisonData);

                            send_data = dict.GetValueOr<bool>("SendData", false);
                            acct_id = dict.GetValueOr<Guid?>("EmailAccountID", null);
                        }

                        // This is thrown mid-loop, so the sends for alerts earlier in the list
                        // have already been requested.
                        if (acct_id == null)
                            throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + a.AlertID.ToString());

                        if (send_data)
                        {
                            StringBuilder sb = new StringBuilder(body_fmt);
                            sb.Append("<br/><br/>");

                            sb.AppendFormat("Type: {0}<br/>", donationType);
                            // Donor-entered text is HTML-encoded before it goes into the HTML
                            // body.
                            sb.AppendFormat("Giving Name: {0}<br/>", System.Net.WebUtility.HtmlEncode(info.GivingName));
                            sb.AppendFormat("Amount: {0:C2}<br/>", info.Amount);
                            sb.AppendFormat("Donated On: {0:g}<br/>", donatedAt);
                            sb.AppendFormat("Donation Template: {0}<br/>", template.Title);
                            sb.AppendFormat("Campaign: {0}<br/>", String.IsNullOrEmpty(campaignTitle) ? "none" : campaignTitle);
                            sb.AppendFormat("Fund: {0}<br/>", String.IsNullOrEmpty(fundTitle) ? "none" : fundTitle);
                            sb.AppendFormat("Appeal: {0}<br/>", String.IsNullOrEmpty(appealTitle) ? "none" : appealTitle);
                            var e = DonorProfile.App.GetActualEmailAddress(info.DonorProfileID);
                            var email = e == null ? null : e.Email;
                            sb.AppendFormat("Email Address: {0}<br/>", String.IsNullOrEmpty(email) ? "none" : System.Net.WebUtility.HtmlEncode(email));

                            if (!string.IsNullOrEmpty(info.InMemoryOf))
                                sb.AppendFormat("In Memory Of: {0}<br/>", System.Net.WebUtility.HtmlEncode(info.InMemoryOf));

                            if (!string.IsNullOrEmpty(info.InHonorOf))
                                sb.AppendFormat("In Honor Of: {0}<br/>", System.Net.WebUtility.HtmlEncode(info.InHonorOf));

                            // Example: applied payments of 25.00 and 15.00 sum to 40.00 and print
                            // as "Paid: $40.00" under an en-US culture. A zero or negative sum
                            // prints nothing.
                            if(invPmts != null && invPmts.Count > 0)
                            {
                                var amt_paid = invPmts.Sum(x => x.Amount);
                                if (amt_paid > 0M)
                                {
                                    sb.AppendFormat("Paid: {0:C2}", amt_paid);
                                }
                            }

                            body_fmt = sb.ToString();
                        }

                        // The gift ID and its class ID link the email to the donation or recurring
                        // gift, and each send's result is added into the returned collection.
                        result += Alert.App.SendEmailAlert(subject, body_fmt, acct_id.Value, a.DistributionListID, CheckID, sysClassID);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds an HTML list of title/value pairs, encoding only the values; a null or empty list
        /// gives the plain fallback sentence.
        /// </summary>
        private static string MakeNiceDataDisplayForEmail(List<MetaDataGroupItem.Full> data)
        {
            var result = "There was no donation data to display.";

            if(data != null && data.Count > 0)
            {
                //let's make it pretty.
                result = "<h3>Donation Data:</h3>\r\n";

                foreach(var d in data)
                {
                    result += string.Format("<div><b>{0}</b>: {1}</div>\r\n", d.Title, System.Net.WebUtility.HtmlEncode(Convert.ToString(d.Value)));
                }
            }

            return result;
        }
    }
}
