/*
 * Emails every general alert of this type when a donor records a manual pledge payment in the
 * portal. The donation, and its template when one is set, are loaded once; for each alert a
 * subject stamped with the client's current time and a one-sentence HTML body are built. The body
 * is then extended with donation type, giving name, amount, template, campaign, fund, appeal,
 * donor email and any memorial or honor names, and the message is linked to the donation.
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
    public class OfflinePledgeAlert : SystemAlertBase
    {
        public override Guid SystemAlertID { get => new Guid("38f99844-e9f5-4958-acdc-062b7a5412ad"); set { } }
        public override string Title { get => "Manual Pledge Payment Made By User in Portal"; set { } }
        public override List<Type> OperatingOnTypes { get => new List<Type> { typeof(Donation) }; set { } }

        public override bool IsGeneralAlert { get => true; set { } }

        public static ValidationResultCollection SendAlerts(Guid DonationID)
        {
            ValidationResultCollection result = ValidationResultCollection.Success;

            Donation.Full donation = Donation.App.GetFull(DonationID);
            DonationTemplate dt = null;
            // The template is optional; when DonationTemplateID is null dt stays null and the
            // template line is left out.
            if(donation.DonationTemplateID != null) dt = DonationTemplate.App.Get(donation.DonationTemplateID.Value);

            var alerts = Alert.App.GetGeneralFor(typeof(OfflinePledgeAlert));
            var ser = new FrameworkJavascriptSerializer();

            foreach(Alert.Full a in alerts)
            {
                // The clock is read once per alert and used for both the subject and the "Donated
                // On" line, so these show send time, not a value stored on the donation.
                DateTime timeNow = ClientSettingsHelper.ClientNow();
                string subject = string.Format("Manual Gift Payment Submitted @ {0:g}",timeNow);
                // {1:C2} formats the amount as currency with two decimals in the current culture,
                // so 25 renders as "$25.00" under en-US.
                string html = string.Format("A Manual Payment Donation from {0} for {1:C2} has been received.", WebUtility.HtmlEncode(donation.GivingName), donation.Amount);

                Guid? EmailAccountID = null;
                bool hasComparisonData = false;
                if (!String.IsNullOrEmpty(a.ComparisonData))
                {
                    ParameterDictionary tempParams = ser.Deserialize<ParameterDictionary>(a.ComparisonData);
                    hasComparisonData = true;
                    EmailAccountID = tempParams.GetValueOr<Guid?>("EmailAccountID", null);
                }

                if (!EmailAccountID.HasValue) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + a.AlertID.ToString());

                // Reaching this point needs an EmailAccountID, which only non-empty ComparisonData
                // can supply, so every alert that sends gets the detailed body.
                if (hasComparisonData)
                {
                    StringBuilder body2 = new StringBuilder(html);
                    body2.Append("<br/><br/>");
                    body2.AppendFormat("Type: {0}<br/>", donation.DonationType);
                    body2.AppendFormat("Giving Name: {0}<br/>", WebUtility.HtmlEncode(donation.GivingName));
                    body2.AppendFormat("Amount: {0:C2}<br/>", donation.Amount);
                    body2.AppendFormat("Donated On: {0:g}<br/>", timeNow);
                    if(dt != null) body2.AppendFormat("Donation Template: {0}<br/>", WebUtility.HtmlEncode(dt.Title));
                    // Empty campaign, fund or appeal titles print "none" instead of a blank value.
                    body2.AppendFormat("Campaign: {0}<br/>", string.IsNullOrEmpty(donation.DonationCampaignTitle) ? "none" : WebUtility.HtmlEncode(donation.DonationCampaignTitle));
                    body2.AppendFormat("Fund: {0}<br/>", string.IsNullOrEmpty(donation.FundTitle) ? "none" : WebUtility.HtmlEncode(donation.FundTitle));
                    body2.AppendFormat("Appeal: {0}<br/>", string.IsNullOrEmpty(donation.DonationAppealTitle) ? "none" : WebUtility.HtmlEncode(donation.DonationAppealTitle));
                    // The donor's email is looked up on each pass; a missing record or empty
                    // address prints "none".
                    var ea = DonorProfile.App.GetActualEmailAddress(donation.DonorProfileID);
                    var email = ea == null ? null : ea.Email;
                    body2.AppendFormat("Email Address: {0}<br/>", string.IsNullOrEmpty(email) ? "none" : WebUtility.HtmlEncode(email));
                    // Memorial and honor lines appear only when those fields hold text.
                    if (!string.IsNullOrEmpty(donation.InMemoryOf)) body2.AppendFormat("In Memory Of: {0}<br/>", WebUtility.HtmlEncode(donation.InMemoryOf));
                    if (!string.IsNullOrEmpty(donation.InHonorOf)) body2.AppendFormat("In Honor Of: {0}<br/>", WebUtility.HtmlEncode(donation.InHonorOf));
                    html = body2.ToString();
                }

                // Linked to the donation record through its id and class id.
                result += Alert.App.SendEmailAlert(subject, html, EmailAccountID.Value, a.DistributionListID, donation.DonationID, donation.GetSystemClassId());
            }


            return result;
        }
    }
}
